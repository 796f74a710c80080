/*
 * Every frame, moves the attached Slider's value back and forth between 0 and 2 as a busy
 * indicator. For example, 3 seconds of game time gives a value of 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class Slider_DbUpdate_Feedback : MonoBehaviour
{
    private float ping;

    private void Update()
    {
        ping = Mathf.PingPong(Time.time, 2f);
        base.gameObject.GetComponent<Slider>().value = ping;
    }
}
