/*
 * Shows one SelectableRecord in a scroller cell: its Name, an icon loaded from a path built from
 * that name, and an IsActive-driven selected look. SetData moves the activeChanged subscription
 * from the previous record to the new one and applies IsActive at once.
 */
using EnhancedUI.EnhancedScroller;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SystemDefCellView : EnhancedScrollerCellView
{
	// Elements //


	public GameObject goBackground;
	public GameObject goText;
	public GameObject goIcon;
	
	private SelectableRecord data = null;
	private int dataIndex = 0;
	public int DataIndex
	{
		get { return dataIndex; }
		private set { dataIndex = value; }
	}

	public CellViewSelectHandler selected;

	private Texture2D iconTex;

	void Awake()
	{
		// The cell owns this 1x1 texture, and LoadPNG later fills it. Awake must run before
		// SetData, which reads it back from the RawImage.
		iconTex = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		goIcon.GetComponent<RawImage>().texture = iconTex;
	}

	public void SetData(int _dataIndex, SelectableRecord _data)
	{
		// Unregister previous data.
		if(data != null)
			{
			data.activeChanged -= OnSelectedChanged;
			}

		DataIndex = _dataIndex;
		data = _data;

		// Store and register new data.
		data.activeChanged -= OnSelectedChanged;
		data.activeChanged += OnSelectedChanged;
		OnSelectedChanged(data.IsActive);

		goText.GetComponent<TMP_Text>().text = _data.Name;

		GameManager.instance.LoadPNG(GameManager.instance.GetFullPathToSystemIcons(_data.Name), (Texture2D)goIcon.GetComponent<RawImage>().texture);
	}

	private void OnSelectedChanged(bool _selected)
	{
		goBackground.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(_selected);
		goText.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(_selected);
	}

	public void OnSelected()
	{
		if(selected != null) 
			{
			selected(this);
			}
	}
}
