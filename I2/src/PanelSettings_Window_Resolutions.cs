using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Resolution panel: one toggle for each distinct width and height, with the current screen size
/// turned on.
/// </summary>
public class PanelSettings_Window_Resolutions : PanelSettings
{
	public GameObject VerticalLayOutParent;
	private Resolution[] resolutions;
	public ToggleGroup toggleGroup;
	public GameObject togglePrefab;

	override protected void Start()
	{
		//get all supported resolutions
		resolutions = Screen.resolutions;

		// now create a new option and a new toggle for each future resolution
		int last_width = -1;
		int last_height = -1;
		// The check only compares with the entry just before, so a size is skipped only when it
		// follows itself directly, as with refresh-rate variants.
		for (int i = 0; i < resolutions.Length; i++)
		{
			if (last_width != resolutions[i].width || last_height != resolutions[i].height)
			{
				GameObject go = Instantiate(togglePrefab) as GameObject;

				// check if this is the active resolution
				if (Screen.width == resolutions[i].width && Screen.height == resolutions[i].height)
					UiValueSetter.SetValue(go.GetComponent<Toggle>(), true);

				// Give the option the name of its array index
				go.name = i.ToString();
				go.GetComponentInChildren<Text>().text = resolutions[i].width.ToString() + " x " + resolutions[i].height.ToString();
				go.transform.SetParent(VerticalLayOutParent.transform, false);
				go.GetComponent<Toggle>().group = toggleGroup;

				// add click listener: call the function PLEASECHANGERESOLUTION
				go.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value) {
					// The index is read back from the object name, so the name must stay the array
					// index.
					PLEASECHANGERESOLUTION(int.Parse(go.name), value);
				});
			}
			// save the width and height of what we've got
			last_width = resolutions[i].width;
			last_height = resolutions[i].height;
		}

		base.Start();
	}

	protected override void Update()
	{
		if (PanelManager.instance.panelOpened == false)
			return;

		if (GameInput.GetButtonDown("UICancel"))
		{
			PanelManager.instance.openPanel("Preferences");
		}
		else if (GameInput.GetButtonDown("Home"))
		{
			StartCoroutine(_SelectButton(firstObject));
		}
		else if (GameInput.GetButtonDown("End"))
		{
			StartCoroutine(_SelectButton(lastObject));
		}
	}

	// called by the resolution toggles to switch screen resolution
	void PLEASECHANGERESOLUTION(int id, bool value)
	{
		if (value == false)
			return;

		PreferencesManager.instance.mgPrefs.screen_width = resolutions[id].width;
		PreferencesManager.instance.mgPrefs.screen_height = resolutions[id].height;

		// switch to this resolution
		Screen.SetResolution(PreferencesManager.instance.mgPrefs.screen_width, PreferencesManager.instance.mgPrefs.screen_height, true);

		GameManager.instance.SetOutputScreenSettings();
		PanelManager.instance.openPanel("Preferences");
	}

	public override void openPanel()
	{
		base.openPanel();

		DOTween.Complete("panelout");
		this.gameObject.SetActive(true);

		this.gameObject.transform.DOMoveX(25f, 0.3f).SetId("panelin").SetEase(Ease.OutQuart);
	}

	public override void closePanel()
	{
		base.closePanel();

		DOTween.Complete("panelin");

		this.gameObject.transform.DOMoveX(PanelOffset.x*-1f, 0.3f).SetId("panelout").SetEase(Ease.InQuart).OnComplete(() => { this.gameObject.SetActive(false); });
	}
}
