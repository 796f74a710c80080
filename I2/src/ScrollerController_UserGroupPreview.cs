/*
 * Shows name/value pairs in a scroller, sorted by Name. SetData stores the list, sorts it, makes
 * this object the scroller's data source, and jumps to the first row. RefreshDataDisplay sorts
 * again and reloads. Each cell is filled from the pair at its data index, and no selection
 * callback is attached to the cells.
 */
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;

public class ScrollerController_UserGroupPreview : MonoBehaviour, ICellDataSource
{
	private List<NameValuePair> _data;

	public EnhancedScroller Scroller_UserGroupPreview;
	public UserGroupPreviewCellView UserGroupPreviewCellViewPrefab;

	void Start()
	{

	}


	private void Awake()
	{
		OnSelected(null);
	}

	public void SetData(List<NameValuePair> _data)
	{
		this._data = _data;
		SortOnDescription();
		Scroller_UserGroupPreview.Delegate = this;
		// Index 0 with scroller and cell offsets of 0 puts the first row at the top at once, with
		// no tween.
		Scroller_UserGroupPreview.JumpToDataIndex(0, 0, 0, true, EnhancedScroller.TweenType.immediate, 0.0f, null,
			EnhancedScroller.SnapJumpType.Closest, false);
	}

	public void RefreshDataDisplay()
	{
		SortOnDescription();
		Scroller_UserGroupPreview.ReloadData();
	}

	private void OnSelected(EnhancedScrollerCellView cellView)
	{
		if (cellView != null)
		{
			var index = (cellView as UserGroupCellView).CellIndex;
		}
	}

	#region ICellDataSource implementation
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return _data.Count;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		// Every row has a fixed height of 30.
		return 30;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		var cellView = scroller.GetCellView(UserGroupPreviewCellViewPrefab) as UserGroupPreviewCellView;
		cellView.SetData(dataIndex, _data[dataIndex]);
		return cellView;
	}
	#endregion

	public void SortOnDescription()
	{
		// Sorting happens before each reload, so data indices follow Name order.
		_data.Sort((p1, p2) => p1.Name.CompareTo(p2.Name));
	}
}
