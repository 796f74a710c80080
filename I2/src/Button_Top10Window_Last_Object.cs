/*
 * Shows a caption and an image file on a list entry. Setup sets the text. When the file exists, a
 * coroutine reads it into the RawImage's texture and rescales that texture to 256x192 on the GPU.
 * When it does not, the image is tinted black.
 */
using System;
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using TMPro;

public class Button_Top10Window_Last_Object : MonoBehaviour
{
    public RawImage image;
    public TextMeshProUGUI description;

    void Start()
    {
        if (image.texture == null) {
            image.texture = new Texture2D(2, 2, TextureFormat.RGBA32, false);
        }
    }

    public void Setup(String path, String description)
    {
        this.description.text = description;

        if (File.Exists(path))
        {
            StartCoroutine(LoadImage(path));
            image.color = Color.white;
        }
        else
        {
            image.color = Color.black;
        }
    }

    IEnumerator LoadImage(string path)
    {
        yield return new WaitForEndOfFrame();

        byte[] bytes = File.ReadAllBytes(path);
        // Fills the texture made in Start, or one assigned earlier, instead of creating a new one,
        // so the RawImage keeps its reference.
        var tex = (Texture2D)image.texture;
        tex.LoadImage(bytes);

        scale(tex, 256, 192, FilterMode.Point);
    }

    public static void scale(Texture2D tex, int width, int height, FilterMode mode = FilterMode.Trilinear)
    {
        Rect texR = new Rect(0, 0, width, height);
        _gpu_scale(tex, width, height, mode);

        // ReadPixels copies from RenderTexture.active, which _gpu_scale left as the scaled target.
        // It must run before active is reset below.
        tex.Reinitialize(width, height);
        tex.ReadPixels(texR, 0, 0, true);
        tex.Apply(true);

        RenderTexture rtt = RenderTexture.active;
        RenderTexture.active = null;
        if (rtt != null)
        {
            rtt.Release();
            Destroy(rtt);
        }
    }

    static void _gpu_scale(Texture2D src, int width, int height, FilterMode fmode)
    {
        src.filterMode = fmode;
        src.Apply(true);
        RenderTexture rtt = new RenderTexture(width, height, 32);
        Graphics.SetRenderTarget(rtt);
        // Maps the target to 0..1 so that the unit rect drawn next fills every pixel of it.
        GL.LoadPixelMatrix(0, 1, 1, 0);
        GL.Clear(true, true, new Color(0, 0, 0, 0));
        Graphics.DrawTexture(new Rect(0, 0, 1, 1), src);
    }
}
