using UnityEngine.Rendering;
using UnityEngine;

public class FaceSun : MonoBehaviour
{
    public Light lightsun;
    Vector3 startingPos;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        MoveWithSun();
       
        
    }
    void MoveWithSun()
    {
        Quaternion rotation = transform.rotation;
        // The sun hangs under this object, so its yaw includes this object's turn: turning by the
        // sun's negated yaw on top of the current rotation keeps the sun at a yaw of 0.
        transform.rotation = rotation * Quaternion.AngleAxis(lightsun.transform.eulerAngles.y * -1 + 0, Vector3.up);
       


    }
}
