using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An item of the STRIPE theme's list: a stripe (its background) holding the game's cover, or its
/// title drawn as text, and its logo.
/// </summary>
public class ListItem_Stripe_Object : MonoBehaviour
{
    public GameObject cover;
    public GameObject logo;
    public Image background;

    public GameObject GetCover()
    {
        return cover;
    }

    public GameObject GetLogo()
    {
        return logo;
    }

    public RawImage GetCoverImage()
    {
        return cover.GetComponent<RawImage>();
    }

    public float GetCoverAlpha()
    {
        return GetCoverImage().color.a;
    }

    public void SetCoverAlpha(float alpha)
    {
        Color color = GetCoverImage().color;
        color.a = alpha;
        GetCoverImage().color = color;
    }

    public RectTransform GetBackgroundRect()
    {
        return background.rectTransform;
    }

    public Vector2 GetBackgroundSize()
    {
        return GetBackgroundRect().sizeDelta;
    }

    public void SetBackgroundSize(Vector2 size)
    {
        GetBackgroundRect().sizeDelta = size;
    }

    public void SetBackgroundColor(Color color)
    {
        background.color = color;
    }
}
