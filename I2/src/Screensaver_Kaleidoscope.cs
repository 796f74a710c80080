/*
 * Fills the screen with a slowly spinning quad whose material blends between two texture slots,
 * each holding a PNG of a random game. Start sizes the quad, creates both textures and loads one
 * image or schedules randomRotate to repeat. Each randomRotate call loads into the slot chosen by
 * nextTextureLocation, sets that slot's offset and tiling, restarts slowBlend and flips the flag,
 * so loads alternate between _MainTex and _Texture2.
 */
using System;
using System.Collections;
using UnityEngine;

public class Screensaver_Kaleidoscope : MonoBehaviour
{
    public Camera cam;
    public GameObject quad;
    public float textureTiling;

    private Material mat;
    private bool nextTextureLocation;
    private Coroutine rotateCoroutine;
    private Texture2D texture01;
    private Texture2D texture02;

    private void Start()
    {
        // Sizing the quad to the diagonal of the camera's view keeps the corners covered at any
        // angle: orthographicSize 5 and aspect 1.6 give height 10, width 16 and a side of about
        // 18.9.
        float height = 2.0f * cam.orthographicSize;
        float width = height * cam.aspect;
        float diagonal = Mathf.Sqrt(height * height + width * width);
        quad.transform.localScale = new Vector3(diagonal, diagonal, 1);

        if (GameManager.instance.GetOneGame() == null)
        {
            // cannot run when no games exist
            return;
        }

        mat = quad.GetComponent<Renderer>().material;
        texture01 = new Texture2D(2, 2, TextureFormat.ARGB32, false);
        mat.SetTexture("_MainTex", texture01);
        texture02 = new Texture2D(2, 2, TextureFormat.ARGB32, false);
        mat.SetTexture("_Texture2", texture02);

        // A switch interval of 0 loads a single image; otherwise randomRotate runs now and then
        // every ssaver_switch seconds.
        if (PreferencesManager.instance.mgPrefs.ssaver_switch == 0)
        {
            randomRotate();
        }
        else
        {
            InvokeRepeating("randomRotate", 0, PreferencesManager.instance.mgPrefs.ssaver_switch);
        }
    }

    private void randomRotate()
    {
        GameManager.Game currGame = GameManager.instance.GetOneGame();
        Texture2D curLoadedTexture;
        string textureLocation = "";
        // The flag starts false, so the first image goes to _Texture2, the next to _MainTex, and
        // so on.
        if (nextTextureLocation)
        {
            curLoadedTexture = texture01;
            textureLocation = "_MainTex";
        }
        else
        {
            curLoadedTexture = texture02;
            textureLocation = "_Texture2";
        }

        // With no image or a failed load nothing changes and the flag stays, so the next call
        // retries the same slot.
        if (currGame.ParentSystem.HasImage &&
            loadTextureFromFile(currGame.ParentSystem.ImagePath + System.IO.Path.DirectorySeparatorChar +
                currGame.FileName + ".png", curLoadedTexture))
        {
            mat.SetTextureOffset(textureLocation, new Vector2(0.5f, 0.5f));
            float texHeight = mat.GetTexture(textureLocation).height;
            float texWidth = mat.GetTexture(textureLocation).width;
            float tileX = 1f;
            float tileY = 1f;
            // The shorter side keeps textureTiling and the longer is scaled by the aspect ratio:
            // with textureTiling 1, a 100 wide by 200 tall image gives tileX 2 and tileY 1.
            if (texHeight > texWidth)
            {
                tileX = (textureTiling * (texHeight / texWidth));
                tileY = textureTiling;
            }
            else
            {
                tileX = textureTiling;
                tileY = (textureTiling * (texWidth / texHeight));
            } 
            mat.SetTextureScale(textureLocation, new Vector2(tileX, tileY));
            // Only one blend writes _Blend at a time; the new one starts from its own fixed start
            // value.
            if (rotateCoroutine != null)
            {
                StopCoroutine(rotateCoroutine);
            }
            rotateCoroutine = StartCoroutine(slowBlend(this.nextTextureLocation));
            nextTextureLocation = !nextTextureLocation;
        }
    }

    IEnumerator slowBlend(bool firstTexture)
    {
        float startBlend;
        float endBlend;

        if (firstTexture)
        {
            // set texture2 first, transition to texture1
            startBlend = 1;
            endBlend = 0;
        }
        else {
            // set texture1 first, transition to texture2
            startBlend = 0;
            endBlend = 1;
        }
        // t grows by deltaTime/7 per frame, so the blend lasts about 7 seconds, roughly 420 frames
        // at 60 fps.
        float rotateTimer = 7;
        float t = 0;

        while (t < 1)
        {
            yield return null;
            t += Time.deltaTime / rotateTimer;
            mat.SetFloat("_Blend", Mathf.Lerp(startBlend, endBlend, t));
        }
        mat.SetFloat("_Blend", endBlend);
        yield return null;
    }

    private void Update()
    {
        // 3 degrees per second, one full turn every 120 seconds; this runs even when Start
        // returned early.
        quad.transform.Rotate(Vector3.back * Time.deltaTime * 3f);
    }

    /// <summary>
    /// Returns false when the file is missing or reading or decoding throws, otherwise LoadImage's
    /// result; LoadImage resizes the 2x2 texture to the image.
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
