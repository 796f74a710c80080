/*
 * Plays background music from one of four sources chosen in the preferences ("None", a folder of
 * MP3 tracks, an internet radio station, or an ambient "Sound"). It also plays short interface
 * sounds and fades the music, video and ambient audio sources. Start hooks the radio and turntable
 * events and starts loading optional theme WAV files into a cache, then FeedList either scans
 * folders or starts playback. NextSong, Stop and a delayed Play form the playback cycle, and the
 * end and error handlers call NextSong again only while backMusicTurntable is set. OnRecordChange
 * rebuilds songInfo and raises UpdateMusicTitle, either at once or after a cover lookup answers
 * through UpdateMBCover.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using Crosstales.Radio;
using Crosstales.DJ;
using DG.Tweening;

/// <summary>
/// Kept alive across scene loads and reached through the static instance field that Awake sets.
/// </summary>
public class AudioManager : MonoBehaviour
{
    #region Variables

    //Singleton
    public static AudioManager instance;

    /// <summary>
    /// Both players are fetched from this same GameObject in Start and stay null until then, which
    /// is why OnApplicationFocus and backMusicStop check them.
    /// </summary>
    private RadioPlayer radio;
    private Turntable music;

    //Public
    [Header("Radio related")]
    public bool PlayOnStart;
    
    [Header("Audio sources")]
    [Header("(Drag and drop AudioSource components from below")]
    public AudioSource backMusic_Radio;
    /// <summary>
    /// Plays the looping ambient clip for the Sound source; Stop, setMusicVolume and the music
    /// fades act on it together with the radio source.
    /// </summary>
    public AudioSource backMusic_Resource;
    public AudioSource UIsounds;
    public AudioSource videoSound;
    /// <summary>
    /// Separate source for playThemeAmbient, whose volume is tweened apart from the music.
    /// </summary>
    public AudioSource themeSounds;

    /// <summary>
    /// Built-in fallbacks that the play* methods use only when the matching WAV in themeSoundsCache
    /// did not load.
    /// </summary>
    [Header("Audio clips")]
    public AudioClip Panel_Open;
    public AudioClip Panel_Close;
    public AudioClip Favorite;
    public AudioClip Tagged;
    public AudioClip Select;
    public AudioClip Move;
    public AudioClip Launch;

    /// <summary>
    /// Read by setMusicVolumeSmoothly: together with the fade_music preference it makes the target
    /// volume music_volume divided by the reduction factor.
    /// </summary>
    [HideInInspector]
    public bool backmusicIsFaded = false;

    //Private
    private TrackedCoroutine getfiles;
    /// <summary>
    /// Non-null while FeedMusicTracksList runs, so FeedList does not start a second scan; set back
    /// to null when the scan completes.
    /// </summary>
    private Coroutine co_FeedTracklist;
    /// <summary>
    /// Index into music_TracksList of the track Play loads; NextSong advances it and wraps to 0.
    /// </summary>
    private int trackIndex = 0;
    /// <summary>
    /// Set by Play and cleared by Stop; the end and error handlers move to the next song only while
    /// it is true.
    /// </summary>
    private bool backMusicTurntable;
    /// <summary>
    /// Keys are theme WAV file names; a null value means the file is absent or did not load, and
    /// callers then use the inspector clip.
    /// </summary>
    private Dictionary<string, AudioClip> themeSoundsCache = new Dictionary<string, AudioClip>();
    /// <summary>
    /// Filled with .mp3 paths by the recursive scan in FeedMusicTracksList.
    /// </summary>
    private List<string> music_TracksList = new List<string>();

    //Set BG Music Title
    public delegate void MusicTitleChanged();
    /// <summary>
    /// Invoked without a null check in OnRecordChange and UpdateMBCover, so a listener has to be
    /// subscribed before music starts.
    /// </summary>
    public MusicTitleChanged UpdateMusicTitle;
    public bool Random = true;
    public GameManager.MusicInfo songInfo = new GameManager.MusicInfo{
        Id = "",
        Station = "",
        Artist = "",
        Title ="",
        Cover = null
    };
    #endregion

    /// <summary>
    /// Keeps the first AudioManager as instance and destroys the GameObject of any later one.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this.gameObject);
    }
    // Use this for initialization
    void Start()
    {
        radio = this.GetComponent<RadioPlayer>();
        radio.OnPlaybackEnd += OnPlayBackEnd;
        radio.OnRecordChange += OnRecordChange;

        music = this.GetComponent<Turntable>();
        music.OnPlaybackEnd += OnPlayBackEndMusic;
        music.OnErrorInfo += OnErrorInfoMusic;

        // Cover lookups started in OnRecordChange report back through this event.
        MusicBrainz.MusicBrainzBrowser.instance.UpdateMusicBrainzCover += UpdateMBCover;

        // Interface and video volumes come from saved preferences; music volume is set instead by
        // the fade in OnRecordChange.
        setInterfaceVolume(PreferencesManager.instance.mgPrefs.interface_volume);
        setVideoVolume(PreferencesManager.instance.mgPrefs.video_volume);
        FeedThemeSounds();
        // The theme WAV loads are coroutines and may still be running here, so Play can find
        // Ambiance.wav not yet loaded and play nothing.
        FeedList();
    }

    /// <summary>
    /// Every key is added with a null clip first, so later lookups never miss a key, then a load
    /// starts only for files that exist. Add throws on a duplicate key, so this runs once, from
    /// Start.
    /// </summary>
    private void FeedThemeSounds()
    {
        themeSoundsCache.Add("Panel_Open.wav", null);
        themeSoundsCache.Add("Panel_Close.wav", null);
        themeSoundsCache.Add("Favorite.wav", null);
        themeSoundsCache.Add("Tagged.wav", null);
        themeSoundsCache.Add("Select.wav", null);
        themeSoundsCache.Add("Move.wav", null);
        themeSoundsCache.Add("Launch.wav", null);
        themeSoundsCache.Add("Ambiance.wav", null);

        foreach (KeyValuePair<string, AudioClip> sound in themeSoundsCache)
        {
            // Example: with path_Data "C:\Data\" and key "Move.wav", the path checked is
            // "C:\Data\Sounds\Move.wav".
            if (File.Exists(string.Format("{0}Sounds{1}{2}", PreferencesManager.instance.path_Data, Path.DirectorySeparatorChar, sound.Key)))
            {
                StartCoroutine(FeedSound(sound.Key));
            }
        }
    }

    /// <summary>
    /// Loads one WAV and stores it in the cache only if the request did not end in a protocol or
    /// connection error; otherwise the entry stays null.
    /// </summary>
    private IEnumerator FeedSound(string key)
    {
        using (UnityWebRequest request = UnityWebRequestMultimedia.GetAudioClip(string.Format("{0}Sounds{1}{2}", PreferencesManager.instance.path_Data, Path.DirectorySeparatorChar, key), AudioType.WAV))
        {
            yield return request.SendWebRequest();
            if (request.result != UnityWebRequest.Result.ProtocolError && request.result != UnityWebRequest.Result.ConnectionError)
            {
                AudioClip sound = DownloadHandlerAudioClip.GetContent(request);
                // A clip with zero samples is treated as missing, so the inspector fallback stays
                // in use.
                if (sound.samples != 0)
                {
                    themeSoundsCache[key] = sound;
                }
            }
        }
    }
    /// <summary>
    /// Losing focus stops all music, and regaining it starts the following track rather than
    /// resuming the interrupted one.
    /// </summary>
    public void OnApplicationFocus(bool hasFocus)
    {
        if(radio != null && music != null)
        {
            if (!hasFocus)
            {
                Stop();
            }
            else
            {
                NextSong();
            }
        }
    }

    #region Music playlist
    //Feed list
    public void FeedList()
    {
        // None, Radio and Sound need no track list and only start playback when PlayOnStart is
        // set; Folder starts the file scan, which calls NextSong itself when done.
        if (PreferencesManager.instance.mgPrefs.music_source == "None")
        {
            if (PlayOnStart)
            {
                NextSong();
            }
            return;
        }

        if (PreferencesManager.instance.mgPrefs.music_source == "Radio")
        {
            //Check if internet is available
            if (!Crosstales.Common.Util.Singleton<Crosstales.OnlineCheck.OnlineCheck>.Instance.isInternetAvailable)
            {
                // Without internet a message is shown and radio playback is not started.
                PanelManager.instance.displayMsg("Network", 0, 3, 6f, StringResources.NotConnected, StringResources.NoConnectionOrOffline);
                return;
            }
            if (PlayOnStart)
            {
                NextSong();
            }
            return;
        }
        if (PreferencesManager.instance.mgPrefs.music_source == "Sound")
        {
            if (PlayOnStart)
            {
                NextSong();
            }
            return;
        }
        // Skipped while a scan started earlier is still running.
        if (PreferencesManager.instance.mgPrefs.music_source == "Folder" && co_FeedTracklist == null)
        {
            co_FeedTracklist = StartCoroutine(FeedMusicTracksList());
        }
    }
    private IEnumerator FeedMusicTracksList()
    {
        if (getfiles != null && getfiles.state == TaskState.Running)
        {
            yield break;
        }
        // GameManager's recursive search fills music_TracksList, and its TrackedCoroutine handle
        // is kept in getfiles so its state can be checked above.
        CoroutineHelper.Create(this, GameManager.instance.co_getFilesRecursive(GameManager.MediaType.Music, new string[]{"*.mp3"}, music_TracksList), out getfiles);
        yield return StartCoroutine(getfiles.Get());
        co_FeedTracklist = null;
        if (PlayOnStart)
        {
            NextSong();
        }
    }

    //Play next or a random song
    public void NextSong()
    {
        // Wraps after the last track: with 3 tracks the index goes 0, 1, 2, 0. With an empty list
        // Count-1 is -1, so the index stays 0.
        if(music_TracksList != null && trackIndex <  music_TracksList.Count-1)
        {
                trackIndex+=1;
        }else{
                trackIndex=0;
        }
        // Stop clears backMusicTurntable first, then Invoke calls Play by name after 0.3 seconds.
        Stop();
        Invoke("Play",0.3f);
    }

    //Stop anyautometing is playing and disable the playlist watchdog
    public void Stop()
    {
        // Cleared first so that an end-of-playback event arriving now does not call NextSong
        // again.
        backMusicTurntable = false;
        radio.Stop();
        music.Stop();
        backMusic_Resource.Stop();
    }
    
    //Wait and play the song
    private void Play()
    {
        // Set before starting, so later end or error events chain to the next track.
        backMusicTurntable = true;
        // None still calls OnRecordChange, so listeners receive blank info whose Id is "None".
        if (PreferencesManager.instance.mgPrefs.music_source == "None")
        {
            OnRecordChange();
        }
        else if(PreferencesManager.instance.mgPrefs.music_source == "Folder" && music_TracksList !=null && music_TracksList.Count>0)
        {
            // A new Record is built from the path at trackIndex on each call.
            music.Record = new Crosstales.DJ.Model.Record(music_TracksList[trackIndex]);
            music.Play();
            // Called here directly; the radio branch gets OnRecordChange from the radio event
            // hooked in Start.
            OnRecordChange();
        }
        else if(PreferencesManager.instance.mgPrefs.music_source == "Radio" && PreferencesManager.instance.mgPrefs.music_radio != "")
        {
          radio.CacheStreamSize = 2048;
          radio.Station.Url = PreferencesManager.instance.mgPrefs.music_radio;
          radio.Play();
        }
        else if (PreferencesManager.instance.mgPrefs.music_source == "Sound" && PreferencesManager.instance.mgPrefs.music_sound != "")
        {
            // A "User" ambient sound needs Ambiance.wav to have loaded; if it has not, nothing
            // plays.
            if (PreferencesManager.instance.mgPrefs.music_sound == "User" && themeSoundsCache["Ambiance.wav"] == null)
            {
                return;
            }

            if (PreferencesManager.instance.mgPrefs.music_sound == "User")
            {
                backMusic_Resource.clip = themeSoundsCache["Ambiance.wav"];
            }
            else
            {
                // Any other value names a clip under Resources/AmbientSounds.
                backMusic_Resource.clip = Resources.Load<AudioClip>("AmbientSounds/" + PreferencesManager.instance.mgPrefs.music_sound);
            }
        
            backMusic_Resource.loop = true;
            backMusic_Resource.Play();
            OnRecordChange();
        }
    }
    #endregion

    #region Events
    //Event fired when the stream changes
    private void OnRecordChange(Crosstales.Radio.Model.RadioStation s = null, Crosstales.Radio.Model.RecordInfo r = null)
    {
        //Set Music title
        setMusicVolume(0);
        // Volume was just set to 0, so every new record fades in from silence over 4 seconds to
        // the target chosen by setMusicVolumeSmoothly.
        setMusicVolumeSmoothly(4);
        // Fresh blank info, so nothing from the previous source or track carries over.
        songInfo = new GameManager.MusicInfo{
            Id = "",
            Station = "",
            Artist = "",
            Title ="",
            Cover = null
        };
        songInfo.Id = PreferencesManager.instance.mgPrefs.music_source;
        if (PreferencesManager.instance.mgPrefs.music_source == "None")
        {
            UpdateMusicTitle();
            return;
        }

        if (PreferencesManager.instance.mgPrefs.music_source == "Folder")
        {
            // Tag values are preferred. The Record's own Artist and Title are fallbacks when the
            // tag value is null or empty, and TrackInfo is used if the title is still null.
            songInfo.Artist = string.IsNullOrEmpty(music.Record.Tag.JoinedPerformers)? music.Record.Artist : music.Record.Tag.JoinedPerformers;
            songInfo.Title = string.IsNullOrEmpty(music.Record.Tag.Title)? music.Record.Title : music.Record.Tag.Title;
            if(songInfo.Title == null)
            {
                songInfo.Title = music.Record.TrackInfo;
            }
            songInfo.Cover = music.Record.CoverAsSprite;
            // An embedded cover lets listeners update at once; otherwise GetCover starts a lookup,
            // and UpdateMBCover sends the update later.
            if (songInfo.Cover != null)
            {
                UpdateMusicTitle();
                return;
            }
            MusicBrainz.MusicBrainzBrowser.instance.GetCover(songInfo.Artist, songInfo.Title);
        }
        else if(PreferencesManager.instance.mgPrefs.music_source == "Sound")
        {
            songInfo.Artist = StringResources.AmbientSound;
            songInfo.Title = LocalizationHelper.firstLetterCaps(PreferencesManager.instance.mgPrefs.music_sound,true);
            UpdateMusicTitle();
            return;
        }
        else if(PreferencesManager.instance.mgPrefs.music_source == "Radio")
        {
                // For the radio source this method is reached through the radio's record-change
                // event, which supplies s and r. Listeners are told only when the cover lookup
                // answers.
                songInfo.Station = s.Name;
                songInfo.Artist = r.Artist;
                songInfo.Title = r.Title;
                MusicBrainz.MusicBrainzBrowser.instance.GetCover(songInfo.Artist, songInfo.Title);
        }
    }

    /// <summary>
    /// Handles lookup completion for both the folder and radio sources, then notifies title
    /// listeners.
    /// </summary>
    private void UpdateMBCover()
    {
        songInfo.Cover = MusicBrainz.MusicBrainzBrowser.instance.GetCoverSprite();
        UpdateMusicTitle();
    }
    //Event fired when the current station finished playing
    private void OnPlayBackEnd(Crosstales.Radio.Model.RadioStation s)
    {
        // Advances only when the playback was started by Play and not since stopped.
        if(backMusicTurntable == true)
        {
            NextSong();
        }
    }

    //Event fired when the current record finished playing
    private void OnPlayBackEndMusic(Crosstales.DJ.Model.Record s)
    {
        if(backMusicTurntable == true)
        {
            NextSong();
        }
    }
    /// <summary>
    /// A record that fails to play is skipped by moving on to the next track.
    /// </summary>
    private void OnErrorInfoMusic(Crosstales.DJ.Model.Record record, string info)
    {
        if(backMusicTurntable == true)
        {
            NextSong();
        }
    }
    #endregion

    #region Volume functions
    
    /// <summary>
    /// Kills any running ambient fade by its id, then tweens the volume to fade (the target volume,
    /// not a duration) over 3 seconds.
    /// </summary>
    public void playThemeAmbient(AudioClip clip, float fade, bool loop)
    {
        DOTween.Kill("AmbientSoundFade");
        themeSounds.loop = loop;
        themeSounds.clip = clip;
        themeSounds.Play();
        themeSounds.DOFade(fade, 3).SetId("AmbientSoundFade");
    }
    /// <summary>
    /// Killing the tween first keeps a running fade from raising the volume again after the stop.
    /// </summary>
    public void stopThemeAmbient()
    {
        DOTween.Kill("AmbientSoundFade");
        themeSounds.loop = false;
        themeSounds.Stop();
        themeSounds.volume = 0;
        themeSounds.clip = null;
    }
    public void setInterfaceVolume(float volume)
    {
        UIsounds.volume = volume;
    }

    public void setMusicVolume(float volume)
    {
        backMusic_Radio.volume = volume;
        backMusic_Resource.volume = volume;
    }
    public void muteMusicVolume(bool isMuted)
    {
        backMusic_Radio.mute = isMuted;
        backMusic_Resource.mute = isMuted;
    }
    /// <summary>
    /// speed is the tween duration in seconds. While the screensaver is active, the target is the
    /// screensaver volume. Otherwise it is music_volume divided by advanced_musicreductionfactor
    /// when fade_music and backmusicIsFaded are both set, e.g. 0.8 / 4 = 0.2. Failing both, it is
    /// music_volume.
    /// </summary>
    public void setMusicVolumeSmoothly(float speed)
    {
        // Earlier fades are killed by id so two tweens never drive the same source at once.
        DOTween.Kill("backMusicRadioFade");
        DOTween.Kill("backMusicResourceFade");
        float newVolumeValue;
        if(GameManager.instance.screensaver_screenSaverActive == true)
        {
            newVolumeValue = PreferencesManager.instance.mgPrefs.ssaver_music_volume;
        }else  if (PreferencesManager.instance.mgPrefs.fade_music && backmusicIsFaded)
        {
            newVolumeValue = (PreferencesManager.instance.mgPrefs.music_volume / PreferencesManager.instance.mgPrefs.advanced_musicreductionfactor);
            // A negative result is clamped to 0.
            if (newVolumeValue < 0)
            {
                newVolumeValue = 0;
            }
        }
        else
        {
            newVolumeValue = PreferencesManager.instance.mgPrefs.music_volume;
        }
        backMusic_Radio.DOFade(newVolumeValue, speed).SetId("backMusicRadioFade");
        backMusic_Resource.DOFade(newVolumeValue, speed).SetId("backMusicResourceFade");
    }
    public void setVideoVolumeSmoothly(float speed)
    {
        DOTween.Kill("videoSoundFade");
        videoSound.DOFade(PreferencesManager.instance.mgPrefs.video_volume, speed).SetId("videoSoundFade");
    }
    public void setVideoVolume(float volume)
    {
        videoSound.volume = volume;
    }
    public void muteVideoVolume(bool isMuted)
    {
        videoSound.mute = isMuted;
    }
    public void setAmbientVolume(float volume)
    {
        themeSounds.volume = volume;
    }
    public void muteAmbientVolume(bool isMuted)
    {
        themeSounds.mute = isMuted;
    }
    
    /// <summary>
    /// Does nothing before Start has fetched the players.
    /// </summary>
    public void backMusicStop()
    {
        if (radio != null)
        {
            Stop();
        }
    }

    #endregion

    #region UI Sounds
    /// <summary>
    /// Each play* method prefers the theme WAV from the cache and falls back to the inspector clip;
    /// PlayOneShot lets sounds overlap on the UI source.
    /// </summary>
    public void playPanelOpen()
    {
        if (themeSoundsCache["Panel_Open.wav"] != null)
        {
            UIsounds.PlayOneShot(themeSoundsCache["Panel_Open.wav"]);
        }
        else
        {
            UIsounds.PlayOneShot(Panel_Open);
        }
    }
    public void playPanelClose()
    {
        if (themeSoundsCache["Panel_Close.wav"] != null)
        {
            UIsounds.PlayOneShot(themeSoundsCache["Panel_Close.wav"]);
        }
        else
        {
            UIsounds.PlayOneShot(Panel_Close);
        }
    }
    public void playFavorite()
    {
        if (themeSoundsCache["Favorite.wav"] != null)
        {
            UIsounds.PlayOneShot(themeSoundsCache["Favorite.wav"]);
        }
        else
        {
            UIsounds.PlayOneShot(Favorite);
        }
    }
    public void playTagged()
    {
        if (themeSoundsCache["Tagged.wav"] != null)
        {
            UIsounds.PlayOneShot(themeSoundsCache["Tagged.wav"]);
        }
        else
        {
            UIsounds.PlayOneShot(Tagged);
        }
    }
    public void playSelect()
    {
        if (themeSoundsCache["Select.wav"] != null)
        {
            UIsounds.PlayOneShot(themeSoundsCache["Select.wav"]);
        }
        else
        {
            UIsounds.PlayOneShot(Select);
        }
    }
    public void playMove()
    {
        if (themeSoundsCache["Move.wav"] != null)
        {
            UIsounds.PlayOneShot(themeSoundsCache["Move.wav"]);
        }
        else
        {
            UIsounds.PlayOneShot(Move);
        }
    }
    public void playLaunch()
    {
        if (themeSoundsCache["Launch.wav"] != null)
        {
            UIsounds.PlayOneShot(themeSoundsCache["Launch.wav"]);
        }
        else
        {
            UIsounds.PlayOneShot(Launch);
        }
    }
    #endregion
    /// <summary>
    /// Returns the info last built by OnRecordChange, with the cover possibly filled in later by
    /// UpdateMBCover.
    /// </summary>
    public GameManager.MusicInfo getMusicLink()
    {
        return songInfo;
    }
}
