/*
 * UI row for a radio station; Setup copies the station name, listener text and current track into
 * three labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_RadioWindow_Station_Object : MonoBehaviour
{

	public Text stationName;
	public Text stationListener;
	public Text nowPlaying;

    private void Start()
    {
    }
    public void Setup(string name, string listener, string track)
    {
        stationName.text = name;
        stationListener.text = listener;
        nowPlaying.text = track;
    }

}
