/*
 * A row for an ItemDescriptor that follows the item's path, status and selection through its
 * change events. Because cells are recycled, SetData first unsubscribes from the item shown
 * before, then subscribes to the new one and applies its current values at once. The public
 * OnSelected passes a click on to the controller through the selected handler.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using TMPro;

public class UserGroupCellView : EnhancedScrollerCellView
{
	public GameObject goBackground;
	public GameObject goText;
	public GameObject goDot;

	private ItemDescriptor _data;

	public UsernameLabel username;
	public CellViewRefreshHandler selected;

	private int _indexCell;
	/// <summary>
	/// Holds the data index passed to SetData, which the controller uses to index its list.
	/// </summary>
	public int CellIndex { get { return _indexCell; } private set { _indexCell = value; } }

	public void SetData(int dataIndex, ItemDescriptor _data)
	{
		if (this._data != null)
		{
			this._data.pathChanged -= OnData;
			this._data.statusChanged -= OnEnabled;
			this._data.selectedChanged -= OnSelected;
		}
		
		CellIndex = dataIndex;

		this._data = _data;
		// Removing before adding leaves a single subscription even when the same item is bound
		// twice.
		this._data.pathChanged -= OnData;
		this._data.pathChanged += OnData;
		this._data.statusChanged -= OnEnabled;
		this._data.statusChanged += OnEnabled;
		this._data.selectedChanged -= OnSelected;
		this._data.selectedChanged += OnSelected;

		// Applying current values right away makes a reused cell show the new item before any
		// event fires.
		OnSelected(_data.IsSelected);
		OnEnabled(_data.Status);
		OnData(_data.Path);
	}

	private void OnSelected(bool newVal)
	{
		goText.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(newVal);
		goBackground.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(newVal);
	}

	private void OnData(string newVal)
	{
		goText.GetComponent<TMP_Text>().text = newVal;
	}

	private void OnEnabled(string newVal)
	{
		// Only the exact string "True" turns the dot on; "true", null or any other text turns it
		// off.
		goDot.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState((newVal == "True" ? true : false));
	}

	#region events
	//this calls it to listening object....
	public void OnSelected()
	{
		if (selected != null)
		{
			selected(this);
		}
	}
	#endregion
}
