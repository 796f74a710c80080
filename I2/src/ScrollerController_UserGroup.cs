/*
 * Lists user groups in a scroller sorted by path, keeps one item marked selected, and moves that
 * mark with up and down arrow buttons. SetData swaps in a new list and clears the old items'
 * change handlers. It sorts the list and makes this object the scroller's data source, then at the
 * end of the frame reloads and selects index 0. Every selection, whether from the arrow keys or a
 * cell's click callback, rewrites IsSelected on all items and passes the chosen item to
 * GameManager for display.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.EventSystems;

public class ScrollerController_UserGroup : MonoBehaviour, ICellDataSource
{
	/// <summary>
	/// Items in sorted order, so a cell's data index is also its index into this list.
	/// </summary>
	private List<ItemDescriptor> _data;

	public EnhancedScroller Scroller_UserGroup;
	public UserGroupCellView UserGroupCellViewPrefab;

	/// <summary>
	/// Index of the selected item, clamped to the list bounds by Update.
	/// </summary>
	public int _selectedIndex;

	private void Awake()
	{
		OnSelected(null);
	}

	void Start()
	{
	}

	void Update()
	{
		var changed = false;

		if (GameManager.instance.player.GetButtonDown("UIArrowUp"))
		{
			if (EventSystem.current.currentSelectedGameObject == null)
				return;

			// The focused object's grandparent is checked against this scroller, so arrow input
			// only acts while focus is inside this list.
			var enhancedScroller = EventSystem.current.currentSelectedGameObject.transform.parent.parent.
				gameObject.GetComponent<EnhancedScroller>();
			if (enhancedScroller != null && enhancedScroller == Scroller_UserGroup)
			{
				// Clamp keeps the index in range; with an empty list the upper bound is -1, and the
				// selection below is skipped.
				_selectedIndex = Mathf.Clamp(_selectedIndex - 1, 0, GetNumberOfCells(enhancedScroller) - 1);
				changed = true;
			}
		}
		else if (GameManager.instance.player.GetButtonDown("UIArrowDown"))
		{
			if (EventSystem.current.currentSelectedGameObject == null)
				return;

			var enhancedScroller = EventSystem.current.currentSelectedGameObject.transform.parent.parent.
				gameObject.GetComponent<EnhancedScroller>();
			if (enhancedScroller != null && enhancedScroller == Scroller_UserGroup)
			{
				// Example: at index 4 with 5 cells, Down clamps to 4 and the selection stays on
				// the last row.
				_selectedIndex = Mathf.Clamp(_selectedIndex + 1, 0, GetNumberOfCells(enhancedScroller) - 1);
				changed = true;
			}
		}

		// The Count check keeps an empty list from being indexed with the clamped value.
		if (changed && _data.Count > 0)
		{
			for (var i = 0; i < _data.Count; i++)
			{
				// Setting the flag on every item leaves only the index that matches _selectedIndex
				// marked.
				_data[i].IsSelected = i == _selectedIndex;
			}
			Scroller_UserGroup.RefreshActiveCellViews();
			GameManager.instance.DisplayUserGroupsData(_data[_selectedIndex]);

            // A selection at or beyond the last visible cell jumps with offsets of 1 so the row
            // lines up with the bottom of the view; one at or before the first visible cell uses 0
            // to line it up with the top.
            if(_selectedIndex >= Scroller_UserGroup.EndCellViewIndex)
            {
                Scroller_UserGroup.JumpToDataIndex(_selectedIndex, 1, 1, true, EnhancedScroller.TweenType.immediate, 0.0f, null,
                                                    EnhancedScroller.SnapJumpType.Closest, false);
            }
            else if(_selectedIndex <= Scroller_UserGroup.StartCellViewIndex)
            {
                Scroller_UserGroup.JumpToDataIndex(_selectedIndex, 0, 0, true, EnhancedScroller.TweenType.immediate, 0.0f, null,
                                                    EnhancedScroller.SnapJumpType.Closest, false);
            }			
		}
	}

	public void SetData(List<ItemDescriptor> _data)
	{
		// Nulling the old items' events detaches the cell views still subscribed to them, so those
		// items no longer redraw recycled cells.
		if (this._data != null)
		{
			for (var i = 0; i < this._data.Count; i++)
			{
				this._data[i].selectedChanged = null;
				this._data[i].statusChanged = null;
				this._data[i].pathChanged = null;
			}
		}

		this._data = _data;
		SortOnUsername();
		Scroller_UserGroup.Delegate = this;

		StartCoroutine(CO());
	}

    private IEnumerator CO()
    {
        yield return new WaitForEndOfFrame();
        // tell the scroller to reload now that we have the data

        RefreshDataDisplay();

        // Selection is forced back to the first row after every new data set.
        _selectedIndex = 0;
        JumpAndSelect(0);
    }

	public void RefreshDataDisplay()
	{
		SortOnUsername();

		Scroller_UserGroup.ReloadData();
	}

	/// <summary>
	/// Matches on Title, not on the Path used for sorting; the first match wins. The cell view
	/// comes from the scroller, and OnSelected ignores a null view.
	/// </summary>
	public void JumpAndSelect(string name)
	{
		if (_data == null)
			return;

		for (var i = 0; i < _data.Count; i++)
		{
			if (_data[i].Title == name)
			{
				OnSelected(Scroller_UserGroup.GetCellViewAtDataIndex(i));
				break;
			}
		}
	}

	public void JumpAndSelect(int index)
	{
		if (_data == null)
			return;

		// The loop only acts when index lies in 0..Count-1, so an out-of-range index does nothing.
		for (var i = 0; i < _data.Count; i++)
		{
			if (i == index)
			{
				OnSelected(Scroller_UserGroup.GetCellViewAtDataIndex(i));
				break;
			}
		}
	}

	/// <summary>
	/// Returns the first flagged item, or null when none is flagged.
	/// </summary>
	public ItemDescriptor GetSelected()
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
		if (cellView == null)
			return;

		// CellIndex holds the data index given in GetCellView, so it indexes _data directly.
		_selectedIndex = (cellView as UserGroupCellView).CellIndex;
		for (var i = 0; i < _data.Count; i++)
		{
			_data[i].IsSelected = _selectedIndex == i;
		}

		GameManager.instance.DisplayUserGroupsData(_data[_selectedIndex]);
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
		var cellView = scroller.GetCellView(UserGroupCellViewPrefab) as UserGroupCellView;
		// Recycled cells get the callback again each time they are bound, so clicks always reach
		// this controller.
		cellView.selected = OnSelected;
		cellView.SetData(dataIndex, _data[dataIndex]);
		return cellView;
	}
	#endregion

	public void SortOnUsername()
	{
		// Orders by Path with string CompareTo, so rows are in path order, not Title order.
		_data.Sort((p1, p2) => p1.Path.CompareTo(p2.Path));
	}
}
