using Nephasto.CameraTransitionsAsset;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

namespace Host
{
    /// <summary>
    /// The screensaver scenes, which GameManager loads additively as "Screensaver_" plus the
    /// ssaver_selected preference. Embedded_Slideshow runs in the theme itself; the VJ_*
    /// screensavers have no scripts in this project, so their scenes are not written.
    /// </summary>
    public static class ScreensaverScenes
    {
        public static void Register()
        {
            SceneManager.Register("Screensaver_Slideshow", BuildSlideshow);
            SceneManager.Register("Screensaver_Kaleidoscope", BuildKaleidoscope);
        }

        // Two cameras, each with its video player and a canvas holding its image and caption; the
        // camera transitions run between them. The second camera starts off.
        private static void BuildSlideshow()
        {
            GameObject root = new GameObject("Screensaver_Slideshow");
            root.AddComponent<TransitionManager>();
            Screensaver_Slideshow slideshow = root.AddComponent<Screensaver_Slideshow>();
            slideshow.transitionTime = 2f;
            slideshow.nomedia = new Texture2D(256, 256) { name = "nomedia" };
            slideshow.cam1 = SlideCamera(root, "Camera1", out slideshow.vid1, out slideshow.img1, out slideshow.descript1);
            slideshow.cam2 = SlideCamera(root, "Camera2", out slideshow.vid2, out slideshow.img2, out slideshow.descript2);
            slideshow.cam2.enabled = false;
            TrackMusic(root);
        }

        private static Camera SlideCamera(GameObject root, string name, out VideoPlayer video, out RawImage image, out TextMeshProUGUI caption)
        {
            Camera camera = Scenes.Child<Camera>(root, name);
            video = camera.gameObject.AddComponent<VideoPlayer>();
            // Disabled until the slideshow shows a game's video.
            video.enabled = false;
            GameObject canvas = Scenes.Child(camera.gameObject, "Canvas");
            image = Scenes.Child<RawImage>(canvas, "Image");
            caption = Scenes.Child<TextMeshProUGUI>(canvas, "Caption");
            return camera;
        }

        // A camera on a quad whose material blends two textures (_MainTex, _Texture2 by _Blend).
        private static void BuildKaleidoscope()
        {
            GameObject root = new GameObject("Screensaver_Kaleidoscope");
            Screensaver_Kaleidoscope kaleidoscope = root.AddComponent<Screensaver_Kaleidoscope>();
            kaleidoscope.textureTiling = 1f;
            kaleidoscope.cam = Scenes.Child<Camera>(root, "Camera");
            kaleidoscope.quad = Scenes.Child(root, "Quad");
            kaleidoscope.quad.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Kaleidoscope")) { name = "Kaleidoscope" };
            TrackMusic(root);
        }

        // The playing song over the screensaver: its cover, artist and title.
        private static void TrackMusic(GameObject root)
        {
            Scenes.Child<Screensaver_TrackMusicChange>(root, "TrackMusic");
        }
    }
}
