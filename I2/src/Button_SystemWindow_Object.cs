/*
 * UI entry whose Setup sets a label and two sprites and stores an id and type string that other
 * code can read back from the public fields.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Button_SystemWindow_Object : MonoBehaviour
{

	public TMP_Text _text;
	public Image _image_theme;
	public Image _image_icon;
    public int _id;
	public string _type;

    private void Start()
    {
    }
    public void Setup(string v, Sprite theme_icon, Sprite icon, int id, string type)
    {
        _text.text = v;
        _image_theme.sprite = theme_icon;
        _image_icon.sprite = icon;
        _id = id;
        _type = type;
    }
}
