/*
 * Shows the current music track's artist, title and cover art and sends the same text to
 * sendPixelcade. Awake subscribes to AudioManager's UpdateMusicTitle and OnDestroy unsubscribes,
 * so later track changes refresh the display; Start calls the handler once for the track already
 * playing. When no AudioManager exists nothing is subscribed or shown.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Screensaver_TrackMusicChange : MonoBehaviour
{
    public TextMeshProUGUI artist;
    public TextMeshProUGUI title;
    public Image albumart;

    private string tmp;
    private Color transparent = new Color(1, 1, 1, 0);

    private void Awake()
    {
        // return if the audio manager is disabled
        if (AudioManager.instance == null)
        {
            return;
        }
        AudioManager.instance.UpdateMusicTitle += getTrackMusicChange;
    }

    private void OnDestroy()
    {
        if (AudioManager.instance == null)
        {
            return;
        }
        AudioManager.instance.UpdateMusicTitle -= getTrackMusicChange;
    }

    private void Start()
    {
        getTrackMusicChange();
    }

    private void getTrackMusicChange()
    {
        // return if the audio manager is disabled
        if (AudioManager.instance == null)
        {
            return;
        }
        GameManager.MusicInfo musicLink = AudioManager.instance.getMusicLink();
        if (musicLink == null)
        {
            return;
        }
        
        // An Image with no sprite draws a solid rectangle, so it is made fully transparent when
        // there is no cover.
        albumart.color = musicLink.Cover == null ? transparent : Color.white;
        
        albumart.sprite = musicLink.Cover;
        artist.text = musicLink.Artist;
        this.title.text = musicLink.Title;
        // The " - " separator appears only when both parts are non-empty: Artist "A" with an empty
        // Title sends just "A".
        tmp = (musicLink.Artist == "") | (musicLink.Title == "") ? "" : " - ";
        // EscapeDataString keeps spaces and symbols in the track text from breaking the query
        // string.
        GameManager.instance.sendPixelcade("http://localhost:8080/text?t=" + System.Uri.EscapeDataString(musicLink.Artist + tmp + musicLink.Title) + "&c=red&s=120&size=23&l=2&event=FEScreenSaver");

    }
}
