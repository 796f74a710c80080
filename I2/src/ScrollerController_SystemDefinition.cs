using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Data source for the system list; same arrow navigation as the emulator list, but choosing a
/// system shows no details.
/// </summary>
public class ScrollerController_SystemDefinition : MonoBehaviour, ICellDataSource
{
	private List<SelectableRecord> _systemData;

	public EnhancedScroller Scroller_SystemDefinition;
	public SystemDefCellView SystemDefCellViewPrefab;

	public int _selectedIndex;

	private void Awake()
	{
		OnSelectedCell(null);
	}

	// Use this for initialization
	private void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		bool change = false;
		if(GameManager.instance.player.GetButtonDown("UIArrowUp"))
			{
			// Nothing focused means the whole frame's input is dropped.
			if(EventSystem.current.currentSelectedGameObject == null) return;

			// Assumes the focused object sits two levels below its scroller.
			EnhancedScroller scrollerCurrentSelected = EventSystem.current.currentSelectedGameObject.transform.parent.parent.gameObject.GetComponent<EnhancedScroller>();
			if(scrollerCurrentSelected != null && scrollerCurrentSelected == Scroller_SystemDefinition)
				{
				// An empty list clamps to 0, which is past the end.
				_selectedIndex = Mathf.Clamp(_selectedIndex - 1, 0, GetNumberOfCells(scrollerCurrentSelected) - 1);
				change = true;
				}
			}
		else if(GameManager.instance.player.GetButtonDown("UIArrowDown"))
			{
			if(EventSystem.current.currentSelectedGameObject == null) return;

			EnhancedScroller scrollerCurrentSelected = EventSystem.current.currentSelectedGameObject.transform.parent.parent.gameObject.GetComponent<EnhancedScroller>();
			if(scrollerCurrentSelected != null && scrollerCurrentSelected == Scroller_SystemDefinition)
				{
				_selectedIndex = Mathf.Clamp(_selectedIndex + 1, 0, GetNumberOfCells(scrollerCurrentSelected) - 1);
				change = true;
				}
			}
		else if(GameManager.instance.player.GetButtonDown("UISubmit"))
			{

			}

		if(change)
			{
			for(int i = 0; i < _systemData.Count; i++)
				{
				_systemData[i].IsActive = (_selectedIndex == i);
				}
			Scroller_SystemDefinition.RefreshActiveCellViews();

			// Bottom-align when moving past the last visible cell, top-align before the first.
			if(_selectedIndex >= Scroller_SystemDefinition.EndCellViewsDataIndex)
				{
				Scroller_SystemDefinition.JumpToDataIndex(_selectedIndex, 1f, 1f, true, EnhancedScroller.TweenType.immediate, 0f, null, EnhancedScroller.LoopJumpDirection.Closest, false);
			   	}
			else if( _selectedIndex <= Scroller_SystemDefinition.StartCellViewsDataIndex)
			   	{
				Scroller_SystemDefinition.JumpToDataIndex(_selectedIndex, 0f, 0f, true, EnhancedScroller.TweenType.immediate, 0f, null, EnhancedScroller.LoopJumpDirection.Closest, false);
			   	}
			}
	}

	public void SetData(List<SelectableRecord> _data)
	{
		// Unregister data.
		if(_systemData != null)
			{
			for(int i = 0; i < _systemData.Count; i++)
				{
				// Clears all listeners on the old records, not just this list's cells.
				_systemData[i].activeChanged = null;
				}
			}
		
		// Store new data.
		_systemData = _data;
		// Sort before the scroller reads data so indices line up with display order.
		SortByName();

		Scroller_SystemDefinition.Delegate = this;
		StartCoroutine(WaitAFrameSetup());
	}

	IEnumerator WaitAFrameSetup()
	{
		// Waits for layout so the first cell exists before it is selected.
		yield return new WaitForEndOfFrame();

		_selectedIndex = 0;
		JumpAndSelect(0);
	}

	public void JumpAndSelect(int _dataIndex)
	{
		if(_systemData == null) return;
			
		for(int i = 0; i < _systemData.Count; i++)
			{
			if(i == _dataIndex)
				{
				// Returns null for an off-screen cell, and then nothing is selected.
				OnSelectedCell(Scroller_SystemDefinition.GetCellViewAtDataIndex(i));
				return;
				}
			}
	}

	public SelectableRecord GetSelected()
	{
		for(int i = 0; i < _systemData.Count; i++)
			{
			// Returns the first active record, or null when none is active.
			if(_systemData[i].IsActive) return _systemData[i];
			}
		return null;
	}
			
	void OnSelectedCell(EnhancedScrollerCellView cellView)
	{
		if(cellView == null) return;
		
		// The cast requires only SystemDefCellView cells to reach this handler.
		_selectedIndex = ((SystemDefCellView)cellView).DataIndex;
		for(int i = 0; i < _systemData.Count; i++)
			{
			_systemData[i].IsActive = (_selectedIndex == i);
			}
	}

	#region EnhancedScroller Handlers

	/// <summary>
	/// This tells the scroller the number of cells that should have room allocated. This should be the length of your data array.
	/// </summary>
	/// <param name="scroller">The scroller that is requesting the data size</param>
	/// <returns>The number of cells</returns>
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return _systemData.Count;
	}

	/// <summary>
	/// This tells the scroller what the size of a given cell will be. Cells can be any size and do not have
	/// to be uniform. For vertical scrollers the cell size will be the height. For horizontal scrollers the
	/// cell size will be the width.
	/// </summary>
	/// <param name="scroller">The scroller requesting the cell size</param>
	/// <param name="dataIndex">The index of the cell that the scroller is requesting</param>
	/// <returns>The size of the cell</returns>
	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		// Rows are taller here than in the emulator list to fit the icon.
		return 56f;
	}

	/// <summary>
	/// Gets a populated cell view for the scroller.
	/// </summary>
	/// <param name="scroller">The scroller requesting the cell view</param>
	/// <param name="dataIndex">The index of the data that the scroller is requesting</param>
	/// <param name="cellIndex">The index of the list. This will likely be different from the dataIndex if the scroller is looping</param>
	/// <returns>The populated cell view for the scroller to use</returns>
	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		SystemDefCellView systemDefCellView = scroller.GetCellView(SystemDefCellViewPrefab) as SystemDefCellView;
		systemDefCellView.selected = OnSelectedCell;
		systemDefCellView.SetData(dataIndex, _systemData[dataIndex]);
		
		return systemDefCellView;
	}

	#endregion

	public void SortByName()
	{
		// A null Name throws during the sort.
		_systemData.Sort(delegate (SelectableRecord p1, SelectableRecord p2){ return p1.Name.CompareTo(p2.Name); });
	}
}
