/*
 * Keeps one audio manager, reachable through instance, alive across scene loads, and plays the
 * save and modal clips on the UI audio source.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [Header("Audio sources")]
    [Header("(Drag and drop AudioSource components from below")]
    public AudioSource UIsounds;
    public AudioSource Video;

    [Header("Audio clips")]
    public AudioClip Panel_Open;
    public AudioClip Panel_Close;
    public AudioClip Save;
    public AudioClip Modal;

    public static SoundManager instance;

    private void Awake()
    {
        // The first instance to wake becomes the shared one, and any later copy destroys its own
        // GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Object.Destroy(base.gameObject);
        }
        Object.DontDestroyOnLoad(base.gameObject);
    }

    public void playSave()
    {
        // PlayOneShot layers the clip on top of whatever the source is already playing instead of
        // stopping it.
        UIsounds.PlayOneShot(Save);
    }

    public void playModal()
    {
        UIsounds.PlayOneShot(Modal);
    }
}
