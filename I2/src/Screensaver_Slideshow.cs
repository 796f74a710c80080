/*
 * Runs a two-sided slideshow: each side pairs a camera with a video player, a raw image and a
 * caption, and each step fills the hidden side with new media and plays a random camera transition
 * toward it. Start checks that a transition manager and a media source exist, then calls
 * Transition once or on a repeating timer. Transition picks a game, or a random file from the
 * custom folder list, prefers an .mp4 over a .png and falls back to the nomedia texture. The
 * nextLocation flag, flipped at the end of every call, decides which side is filled and the
 * direction of the camera transition, and FadeAudio crossfades the two players' volume.
 */
using Nephasto.CameraTransitionsAsset;
using System;
using System.Collections;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class Screensaver_Slideshow : MonoBehaviour
{
    public Camera cam1;
    public Camera cam2;
    public VideoPlayer vid1;
    public VideoPlayer vid2;
    public RawImage img1;
    public RawImage img2;
    public Texture2D nomedia;
    public TextMeshProUGUI descript1;
    public TextMeshProUGUI descript2;
    public float transitionTime;

    private bool nextLocation;
    /// <summary>
    /// Transition reads this array only for its Length, to bound the random index; the switch cases
    /// then call the transition classes directly.
    /// </summary>
    private readonly Type[] availableTransitions = new Type[]
    {
        typeof(TransitionCube),
        typeof(TransitionFadeToColor),
        typeof(TransitionFold),
        typeof(TransitionGate),
        typeof(TransitionPageCurl),
        typeof(TransitionPixelate),
        typeof(TransitionRadial),
        typeof(TransitionSmoothCircle),
        typeof(TransitionSmoothLine),
        typeof(TransitionSwap),
        typeof(TransitionWarpWave),
        typeof(TransitionCrossZoom),
        typeof(TransitionWipe),
        typeof(TransitionSchwifty),
    };
    /// <summary>
    /// rnd1 picks the transition and rnd2 picks the custom-folder file.
    /// </summary>
    private System.Random rnd1 = new System.Random();
    private System.Random rnd2 = new System.Random();
    private Texture2D texture01;
    private Texture2D texture02;

    private void Start()
    {
        // Without a TransitionManager instance no slideshow runs.
        if (TransitionManager.Instance == null)
        {
            Debug.Log("CameraTransition not found.");
            return;
        }

        // In default mode a game must exist; in custom-folder mode the file list must be
        // non-empty, since Transition indexes into it.
        if (PreferencesManager.instance.mgPrefs.ssaver_media_default && GameManager.instance.GetOneGame() == null)
        {
            return;
        }
        if (!PreferencesManager.instance.mgPrefs.ssaver_media_default && GameManager.instance.screensaverCustomFolderFileList.Count == 0)
        {
            return;
        }

        // The 2x2 textures are placeholders that LoadImage resizes; each side keeps its own
        // texture, so loading one side never changes the image still on screen on the other.
        texture01 = new Texture2D(2, 2, TextureFormat.ARGB32, false);
        texture02 = new Texture2D(2, 2, TextureFormat.ARGB32, false);

        // An interval of 0 shows a single slide; otherwise Transition runs now and then every
        // ssaver_switch seconds.
        if (PreferencesManager.instance.mgPrefs.ssaver_switch == 0)
        {
            Transition();
        }
        else { 
            InvokeRepeating("Transition", 0, PreferencesManager.instance.mgPrefs.ssaver_switch);
        }
    }

    private void Transition()
    {
        GameManager.Game currGame = null;
        // Default mode takes a random game and sends an event request built from the game's
        // PixelcadeId and FileName to sendPixelcade.
        if (PreferencesManager.instance.mgPrefs.ssaver_media_default)
        {
            currGame = GameManager.instance.GetOneGame();
            GameManager.instance.sendPixelcade(string.Format("http://localhost:8080/arcade/stream/{0}/{1}?event=FEScreenSaver", currGame.ParentSystem.PixelcadeId, currGame.FileName));
        }
        else
        {
            // A custom file becomes a GameManager.Game so the lookup below works for both modes:
            // for "dir/foo.png" the video and image paths are "dir", FileName is "foo" and Title
            // is "foo.png", so "dir/foo.mp4" is tried first and then "dir/foo.png".
            string customImage = GameManager.instance.screensaverCustomFolderFileList[rnd2.Next(GameManager.instance.screensaverCustomFolderFileList.Count)];
            
            currGame = new GameManager.Game();
            currGame.ParentSystem = new GameManager.GameSystem();
            currGame.ParentSystem.Name = "Custom folder";
            currGame.ParentSystem.HasVideo = true;
            currGame.ParentSystem.HasImage = true;
            currGame.ParentSystem.VideoPath = Path.GetDirectoryName(customImage);
            currGame.ParentSystem.ImagePath = Path.GetDirectoryName(customImage);
            currGame.FileName = Path.GetFileNameWithoutExtension(customImage);
            currGame.Title = Path.GetFileName(customImage);
        }

        // The upper bound of Next is exclusive, so index runs from 0 to
        // availableTransitions.Length - 1.
        int index = rnd1.Next(0, availableTransitions.Length);
        // nextLocation starts false, so the first call fills side 1 and transitions from cam2 to
        // cam1; the next fills side 2 and goes from cam1 to cam2.
        if (nextLocation)
        {
            // Media priority: an existing .mp4 in the video path, then a .png that loads, then the
            // nomedia texture.
            if (currGame.ParentSystem.HasVideo && (File.Exists(string.Format("{0}{1}{2}.mp4", currGame.ParentSystem.VideoPath, Path.DirectorySeparatorChar, currGame.FileName))))
            {
                // The image is hidden and the player only prepared here; the caption below is set
                // whichever media is used.
                img2.enabled = false;
                vid2.enabled = true;
                vid2.url = string.Format("{0}{1}{2}.mp4", currGame.ParentSystem.VideoPath, Path.DirectorySeparatorChar, currGame.FileName);
                vid2.Prepare();
            }
            else if (currGame.ParentSystem.HasImage && loadTextureFromFile(string.Format("{0}{1}{2}.png", currGame.ParentSystem.ImagePath, Path.DirectorySeparatorChar, currGame.FileName), texture02))
            {
                img2.texture = texture02;
                ImageFader.ShowAspectFitted(img2, 0);
                img2.enabled = true;
                vid2.enabled = false;
            } else
            {
                img2.texture = nomedia;
                ImageFader.ShowAspectFitted(img2, 0);
                img2.enabled = true;
                vid2.enabled = false;
            }
            // The caption joins the cleaned-up title with the system name in parentheses, e.g.
            // "Title (Custom folder)" in custom-folder mode.
            descript2.text = GameManager.instance.CleanUpName(currGame.Title) + " (" + currGame.ParentSystem.Name + ")";
            // cam1 is the camera shown now and cam2 the one revealed; the branch below passes them
            // the other way round.
            switch (index)
            {
                case 0:
                    TransitionCube.Start(cam1, cam2, this.transitionTime);
                    break;
                case 1:
                    TransitionFadeToColor.Start(cam1, cam2, this.transitionTime);
                    break;
                case 2:
                    TransitionFold.Start(cam1, cam2, this.transitionTime);
                    break;
                case 3:
                    TransitionGate.Start(cam1, cam2, this.transitionTime);
                    break;
                case 4:
                    TransitionPageCurl.Start(cam1, cam2, this.transitionTime);
                    break;
                case 5:
                    TransitionPixelate.Start(cam1, cam2, this.transitionTime);
                    break;
                case 6:
                    TransitionRadial.Start(cam1, cam2, this.transitionTime);
                    break;
                case 7:
                    TransitionSmoothCircle.Start(cam1, cam2, this.transitionTime);
                    break;
                case 8:
                    TransitionSmoothLine.Start(cam1, cam2, this.transitionTime);
                    break;
                case 9:
                    TransitionSwap.Start(cam1, cam2, this.transitionTime);
                    break;
                case 10:
                    TransitionWarpWave.Start(cam1, cam2, this.transitionTime);
                    break;
                case 11:
                    TransitionCrossZoom.Start(cam1, cam2, this.transitionTime);
                    break;
                case 12:
                    TransitionSimple.Start(cam1, cam2, transitionTime, false, Easing.Linear, Easing.Linear);
                    break;
                case 13:
                    TransitionWipe.Start(cam1, cam2, this.transitionTime);
                    break;
                case 14:
                    TransitionSchwifty.Start(cam1, cam2, this.transitionTime);
                    break;
                default:
                    break;
            }
            // Fades vid1 out and vid2 in over the same time as the camera transition.
            StartCoroutine(FadeAudio(vid1, vid2));
        } else { 
            if (currGame.ParentSystem.HasVideo && (File.Exists(string.Format("{0}{1}{2}.mp4", currGame.ParentSystem.VideoPath, Path.DirectorySeparatorChar, currGame.FileName))))
            {
                img1.enabled = false;
                vid1.enabled = true;
                vid1.url = string.Format("{0}{1}{2}.mp4", currGame.ParentSystem.VideoPath, Path.DirectorySeparatorChar, currGame.FileName);
                vid1.Prepare();
            }
            else if (currGame.ParentSystem.HasImage && loadTextureFromFile(string.Format("{0}{1}{2}.png", currGame.ParentSystem.ImagePath, Path.DirectorySeparatorChar, currGame.FileName), texture01))
            {
                img1.texture = texture01;
                ImageFader.ShowAspectFitted(img1, 0);
                img1.enabled = true;
                vid1.enabled = false;
            }
            else
            {
                img1.texture = nomedia;
                ImageFader.ShowAspectFitted(img1, 0);
                img1.enabled = true;
                vid1.enabled = false;
            }
            descript1.text = GameManager.instance.CleanUpName(currGame.Title) + " (" + currGame.ParentSystem.Name + ")";
            switch (index)
            {
                case 0:
                    TransitionCube.Start(cam2, cam1, this.transitionTime);
                    break;
                case 1:
                    TransitionFadeToColor.Start(cam2, cam1, this.transitionTime);
                    break;
                case 2:
                    TransitionFold.Start(cam2, cam1, this.transitionTime);
                    break;
                case 3:
                    TransitionGate.Start(cam2, cam1, this.transitionTime);
                    break;
                case 4:
                    TransitionPageCurl.Start(cam2, cam1, this.transitionTime);
                    break;
                case 5:
                    TransitionPixelate.Start(cam2, cam1, this.transitionTime);
                    break;
                case 6:
                    TransitionRadial.Start(cam2, cam1, this.transitionTime);
                    break;
                case 7:
                    TransitionSmoothCircle.Start(cam2, cam1, this.transitionTime);
                    break;
                case 8:
                    TransitionSmoothLine.Start(cam2, cam1, this.transitionTime);
                    break;
                case 9:
                    TransitionSwap.Start(cam2, cam1, this.transitionTime);
                    break;
                case 10:
                    TransitionWarpWave.Start(cam2, cam1, this.transitionTime);
                    break;
                case 11:
                    TransitionCrossZoom.Start(cam2, cam1, this.transitionTime);
                    break;
                case 12:
                    TransitionSimple.Start(cam2, cam1, transitionTime, false, Easing.Linear, Easing.Linear);
                    break;
                case 13:
                    TransitionWipe.Start(cam2, cam1, this.transitionTime);
                    break;
                case 14:
                    TransitionSchwifty.Start(cam2, cam1, this.transitionTime);
                    break;
                default:
                    break;
            }
            // Here vid2 fades out and vid1 fades in.
            StartCoroutine(FadeAudio(vid2, vid1));
        }
        // The flag flips after every call, so sides always alternate.
        nextLocation = !nextLocation;
    }

    /// <summary>
    /// Crossfades audio track 0: t rises from 0 to ssaver_video_volume at 1/transitionTime per
    /// second while vidA gets volume minus t and vidB gets t. With volume 0.8 and transitionTime 2
    /// the fade takes 1.6 seconds; with volume 0 the loop does not run.
    /// </summary>
    IEnumerator FadeAudio(VideoPlayer vidA, VideoPlayer vidB)
    {
        float t = 0;
        while (t < PreferencesManager.instance.mgPrefs.ssaver_video_volume)
        {
            t += Time.deltaTime / transitionTime;
            vidA.SetDirectAudioVolume(0, PreferencesManager.instance.mgPrefs.ssaver_video_volume - t);
            vidB.SetDirectAudioVolume(0, t);
            // One step per rendered frame; the loop ends once t reaches the volume, with no
            // further volume change.
            yield return new WaitForEndOfFrame();
        }        
    }

    /// <summary>
    /// Returns false when the file is missing or reading or decoding throws, otherwise LoadImage's
    /// result.
    /// </summary>
    private bool loadTextureFromFile(string path, Texture2D texture)
    {
        bool loaded;        // tracks load messages so we can return a Boolean
        if (System.IO.File.Exists(path))
        {
            try
            {
                loaded = texture.LoadImage(System.IO.File.ReadAllBytes(path));
            }
            catch (System.Exception)
            {
                loaded = false;
            }
        }
        else
        {
            return false;
        }
        return loaded;
    }
}
