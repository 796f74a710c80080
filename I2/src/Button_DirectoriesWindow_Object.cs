/*
 * UI row showing one directory path; Setup writes the path into its label, and its three buttons
 * are exposed for other code to wire up.
 */
using UnityEngine;
using UnityEngine.UI;

public class Button_DirectoriesWindow_Object : MonoBehaviour
{

	public Button rightButton;
	public Button leftButton;
	public Button selectButton;
	public Text pathText;

    private void Start()
    {
    }
    public void Setup(string path)
    {
        pathText.text = path;
    }

}
