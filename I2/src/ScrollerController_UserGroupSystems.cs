/*
 * Multi-select list of system entries ordered by each entry's Data.Path. A cell click flips its
 * entry's IsSelected and notifies GameManager. The cell then redraws through the entry's
 * selectedChanged event. SetData clears that event on the previous list so old entries stop
 * driving recycled cells.
 */
using EnhancedUI.EnhancedScroller;
using System.Collections.Generic;
using UnityEngine;

public class ScrollerController_UserGroupSystems : MonoBehaviour, ICellDataSource
{
	private List<UserGroupSystemEntry> _data;

	public EnhancedScroller Scroller_UserGroupSystems;
	public UserGroupSystemsCellView UserGroupSystemsCellViewPrefab;

	void Start()
	{

	}


	private void Awake()
	{
		OnSelected(null);
	}

	public void SetData(List<UserGroupSystemEntry> _data)
	{
		if (this._data != null)
		{
			for (var i = 0; i < this._data.Count; i++)
			{
				// Setting the event to null removes every handler on the old entries, not only the
				// cell views' handlers.
				this._data[i].selectedChanged = null;
			}
		}

		this._data = _data;
		SortByUserName();
		Scroller_UserGroupSystems.Delegate = this;
	}

	public void RefreshDataDisplay()
	{
		SortByUserName();
		Scroller_UserGroupSystems.ReloadData();
	}

	/// <summary>
	/// Returns only the first selected entry in path order, or null when none is selected.
	/// </summary>
	public UserGroupSystemEntry GetSelected()
	{
		for (var i = 0; i < _data.Count; i++)
		{
			if (_data[i].IsSelected)
			{
				return _data[i];
			}
		}

		return null;
	}

	private void OnSelected(EnhancedScrollerCellView cellView)
	{
		if (cellView != null)
		{
			var index = (cellView as UserGroupSystemsCellView).CellIndex;

			// Toggling instead of setting lets several entries be selected at once; a second click
			// on a row clears it.
			_data[index].IsSelected = !_data[index].IsSelected;
			GameManager.instance.Group_Systems_SelectionChanged();
		}
	}

	#region ICellDataSource implementation
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return _data.Count;
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		return 30;
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		var cellView = scroller.GetCellView(UserGroupSystemsCellViewPrefab) as UserGroupSystemsCellView;
		cellView.selected = OnSelected;
		cellView.SetData(dataIndex, _data[dataIndex]);
		return cellView;
	}
	#endregion

	public void SortByUserName()
	{
		// Sorts by the nested Data.Path, so the order matches the path text shown in each cell.
		_data.Sort((p1, p2) => p1.Data.Path.CompareTo(p2.Data.Path));
	}
}
