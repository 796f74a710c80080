/*
 * Holds a caption and a texture for a visual-effect button, and lets other code set both and read
 * them back.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using TMPro;

public class Button_VisualEffects_Object : MonoBehaviour
{
    public RawImage image;
    public TextMeshProUGUI description;

    // Start is called before the first frame update
    void Start()
    {
        if (image.texture == null) {
            image.texture = new Texture2D(2, 2);
        }
    }

    public void SetDescription(String description)
    {
        this.description.text = description;
    }

    public void SetImage(Texture2D tex)
    {
        // The texture is swapped only at the end of this frame, so a GetImage call made right
        // after this still returns the old one.
        StartCoroutine(LoadImage(tex));
    }

    IEnumerator LoadImage(Texture2D tex)
    {
        yield return new WaitForEndOfFrame();
        image.texture = tex;
    }

    public String GetDescription()
    {
        return this.description.text;
    }

    public Texture2D GetImage()
    {
        // Returns null when the RawImage holds a texture that is not a Texture2D.
        return image.texture as Texture2D;
    }
}
