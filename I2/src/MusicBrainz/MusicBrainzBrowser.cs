/*
 * Looks up album art for an artist and title, loads it as a Sprite, and notifies listeners through
 * UpdateMusicBrainzCover. GetCover resets the shared fields and starts one chain of coroutines:
 * SearchMBrainz stores the parsed search in recordings, then FindRecordings tries each release
 * through GetCoverCoroutine until urlAPICoverBis is set, and finally LoadCover builds spriteMD.
 * These steps talk to each other only through those fields, so they must run in that order.
 * Callers read the result with GetCoverSprite after the callback fires. The component keeps itself
 * as a static singleton that survives scene loads.
 */
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace MusicBrainz
{
    public class MusicBrainzBrowser : MonoBehaviour
    {
        private RecordingSearchResult recordings;
        /// <summary>
        /// Image URL picked by GetCoverCoroutine; as soon as it is non-empty, FindRecordings stops
        /// trying further releases.
        /// </summary>
        private string urlAPICoverBis;
        /// <summary>
        /// Texture behind spriteMD, kept so LoadCover can destroy it when a new cover replaces it.
        /// </summary>
        private Texture2D _tex2DMD;
        private Sprite spriteMD;
        public delegate void CoverUpdatedHandler();
        /// <summary>
        /// Invoked at the end of every lookup that runs to completion, also when no cover was
        /// found; spriteMD is then null.
        /// </summary>
        public CoverUpdatedHandler UpdateMusicBrainzCover;

        public static MusicBrainzBrowser instance;

        /// <summary>
        /// The first instance becomes the static instance, and a later duplicate destroys its own
        /// GameObject.
        /// </summary>
        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }
            else if (instance != this)
            {
                Destroy(gameObject);
            }
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// StopAllCoroutines cancels any earlier lookup still running, so an old result cannot
        /// overwrite this one; the cancelled lookup never fires the callback. Only the title passes
        /// through CleanUpName, and the artist is sent as given.
        /// </summary>
        public void GetCover(string artist, string title)
        {
            recordings = null;
            urlAPICoverBis = null;
            spriteMD = null;
            StopAllCoroutines();
            title = GameManager.instance.CleanUpName(title);
            StartCoroutine(GetMusicBrainzCoverCoroutine(artist, title));
        }

        /// <summary>
        /// When offline the search is skipped, urlAPICoverBis stays null from GetCover, and the
        /// callback still fires with no sprite.
        /// </summary>
        private IEnumerator GetMusicBrainzCoverCoroutine(string artist, string title)
        {
            if (Crosstales.Common.Util.Singleton<Crosstales.OnlineCheck.OnlineCheck>.Instance.isInternetAvailable)
            {
                // Yielding on StartCoroutine waits until the nested coroutine has finished, so
                // recordings is final before it is checked.
                yield return StartCoroutine(SearchMBrainz(artist, title));
                if (recordings != null)
                {
                    yield return StartCoroutine(FindRecordings(recordings));
                }
            }

            if (!string.IsNullOrEmpty(urlAPICoverBis))
            {
                yield return StartCoroutine(LoadCover(urlAPICoverBis));
            }

            UpdateMusicBrainzCover();
            yield return null;
        }

        private IEnumerator SearchMBrainz(string artist, string title)
        {
            string recordJson = "";
            // Title and artist are URL-escaped, with null treated as empty. The query matches the
            // exact title phrase and the artist field and asks for JSON.
            using (UnityWebRequest webRequest = UnityWebRequest.Get("https://musicbrainz.org/ws/2/recording?query=\"" + System.Uri.EscapeDataString(title ?? "") + "\" AND artist:\"" + System.Uri.EscapeDataString(artist ?? "") + "\"&fmt=json"))
            {
                webRequest.SetRequestHeader("User-Agent", "MediaFrontend/10.0 ( https://frontend.example )");
                yield return webRequest.SendWebRequest();
                if (webRequest.result == UnityWebRequest.Result.Success)
                {
                    recordJson = webRequest.downloadHandler.text;
                }
            }
            // A failed request leaves recordJson empty, so recordings stays null and the release
            // search is skipped.
            if (recordJson == "") yield break;
            try
            {
                // A parse failure is only logged, and recordings stays null.
                recordings = JsonConvert.DeserializeObject<RecordingSearchResult>(recordJson);
            }
            catch (System.Exception)
            {
                Debug.Log("===== Error while deserializing to RootRecording =====");
            }
            yield return null;
        }

        /// <summary>
        /// Tries releases in search order and stops at the first release whose archive entry yields
        /// a front image URL. A recording on no release (a null releases list) is skipped.
        /// </summary>
        private IEnumerator FindRecordings(RecordingSearchResult recordings)
        {
            for (int i = 0; i < recordings.recordings.Count; i++)
            {
                for (int j = 0; recordings.recordings[i].releases != null && j < recordings.recordings[i].releases.Count; j++)
                {
                    yield return StartCoroutine(GetCoverCoroutine(recordings.recordings[i].releases[j]));
                    // This break ends the release loop, and the check below ends the recording
                    // loop. If the first recording's second release yields a URL, only two archive
                    // requests are made.
                    if (!string.IsNullOrEmpty(urlAPICoverBis))
                    {
                        break;
                    }
                }
                if (!string.IsNullOrEmpty(urlAPICoverBis))
                {
                    break;
                }
            }
            yield return null;
        }

        private IEnumerator GetCoverCoroutine(Release rel)
        {
            string releaseJson = "";
            // A failed request, including a release with no archived art, leaves releaseJson
            // empty, and urlAPICoverBis keeps its current value.
            using (UnityWebRequest webRequest = UnityWebRequest.Get("https://coverartarchive.org/release/" + rel.id))
            {
                webRequest.SetRequestHeader("User-Agent", "MediaFrontend/10.0 ( https://frontend.example )");
                yield return webRequest.SendWebRequest();
                if (webRequest.result == UnityWebRequest.Result.Success)
                {
                    releaseJson = webRequest.downloadHandler.text;
                }
            }
            if (releaseJson == "") yield break;
            try
            {
                CoverArtResponse relResponse = JsonConvert.DeserializeObject<CoverArtResponse>(releaseJson);
                // The loop has no break, so when several images are front, the last one sets the
                // URL. For each front image the order of preference is small, 250, large, 500,
                // then the full image.
                foreach (var image in relResponse.images)
                {
                    if (image.front)
                    {
                        if (image.thumbnails.small != "")
                        {
                            urlAPICoverBis = image.thumbnails.small;
                        }
                        else if (image.thumbnails.Thumbnail250 != "")
                        {
                            urlAPICoverBis = image.thumbnails.Thumbnail250;
                        }
                        else if (image.thumbnails.large != "")
                        {
                            urlAPICoverBis = image.thumbnails.large;
                        }
                        else if (image.thumbnails.Thumbnail500 != "")
                        {
                            urlAPICoverBis = image.thumbnails.Thumbnail500;
                        }
                        else if (image.image != "")
                        {
                            urlAPICoverBis = image.image;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                Debug.Log("===== Error while deserializing to Root =====");
            }
            yield return null;
        }

        private IEnumerator LoadCover(string uri)
        {
            // Downloads the chosen URL straight into a Texture2D; on failure nothing changes and
            // spriteMD stays null.
            using (UnityWebRequest www = UnityWebRequestTexture.GetTexture(uri))
            {
                yield return www.SendWebRequest();
                if (www.result == UnityWebRequest.Result.Success)
                {
                    // The old sprite and texture are destroyed before being replaced, so covers
                    // from earlier lookups do not pile up as Unity objects.
                    Destroy(spriteMD);
                    Destroy(_tex2DMD);
                    _tex2DMD = ((DownloadHandlerTexture)www.downloadHandler).texture;
                    // The sprite rectangle covers the whole texture; for a 250×250 image it is (0,
                    // 0, 250, 250).
                    spriteMD = Sprite.Create(_tex2DMD, new Rect(0, 0, _tex2DMD.width, _tex2DMD.height), new Vector2(_tex2DMD.width / 2, _tex2DMD.height / 2));
                }
            }
        }

        /// <summary>
        /// Returns null until a cover has loaded for the current request, because GetCover clears
        /// spriteMD.
        /// </summary>
        public Sprite GetCoverSprite() { return spriteMD; }
    }
}
