/*
 * UI row for a radio genre: Setup fills the name and count labels and applies optional colour and
 * height strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_RadioWindow_Genre_Object : MonoBehaviour
{

	public Text genreName;
	public Text genreCount;
    public Image imageUnselected;
    public Image imageSelected;
    public RectTransform rt;

    private void Start()
    {
    }
    public void Setup(string name, string count, string colorUnselected, string colorSelected, string height)
    {
        genreName.text = name;
        genreCount.text = count;

        // Empty strings take defaults. Strings that fail to parse leave the current colour or
        // height unchanged; for example, height "abc" keeps the existing size.
        if(colorUnselected == "")
        {
            colorUnselected = "#2D3E50";
        }
        if (colorSelected == "")
        {
            colorSelected = "#273646";
        }
        if(height == "")
        {
            height = "42";
        }

        // Set colors
        Color color;
        if (ColorUtility.TryParseHtmlString(colorUnselected, out color))
            imageUnselected.color = color;
        if (ColorUtility.TryParseHtmlString(colorSelected, out color))
            imageSelected.color = color;

        // Set height
        int h;
        if(int.TryParse(height, out h)){
            // Only the height changes; the width in sizeDelta is kept.
            rt.sizeDelta = new Vector2(rt.sizeDelta.x, h);
        }
    }

}
