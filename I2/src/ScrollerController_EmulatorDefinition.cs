using System;
using System.Collections;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Data source for the emulator list; arrow buttons move a single toggled entry and keep it in
/// view.
/// </summary>
public class ScrollerController_EmulatorDefinition : MonoBehaviour, ICellDataSource
{
	private List<TextFieldModel> _emulatorDefinitionData;

	public EnhancedScroller Scroller_EmulatorDefinition;
	public EmulatorDefCellView EmulatorDefCellViewPrefab;

	public int _selectedIndex;

	private void Awake()
	{
		// Always returns at once on null; the call loads no data.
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
			// Nothing focused means no list to move in; the whole frame's input is dropped.
			if(EventSystem.current.currentSelectedGameObject == null) return;

			// Assumes the focused object sits two levels below the scroller, as a cell inside its
			// container.
			EnhancedScroller scrollerCurrentSelected = EventSystem.current.currentSelectedGameObject.transform.parent.parent.gameObject.GetComponent<EnhancedScroller>();
			if(scrollerCurrentSelected != null && scrollerCurrentSelected == Scroller_EmulatorDefinition)
				{
				// With an empty list the upper bound is -1, and the index becomes 0 past the end.
				_selectedIndex = Mathf.Clamp(_selectedIndex - 1, 0, GetNumberOfCells(scrollerCurrentSelected) - 1);
				change = true;
				}
			}
		else if(GameManager.instance.player.GetButtonDown("UIArrowDown"))
			{
			if(EventSystem.current.currentSelectedGameObject == null) return;

			EnhancedScroller scrollerCurrentSelected = EventSystem.current.currentSelectedGameObject.transform.parent.parent.gameObject.GetComponent<EnhancedScroller>();
			if(scrollerCurrentSelected != null && scrollerCurrentSelected == Scroller_EmulatorDefinition)
				{
				_selectedIndex = Mathf.Clamp(_selectedIndex + 1, 0, GetNumberOfCells(scrollerCurrentSelected) - 1);
				change = true;
				}
			}

		if(change && _emulatorDefinitionData.Count > 0)
			{
			// Exactly one entry stays toggled, so GetSelected finds the same one.
			for(int i = 0; i < _emulatorDefinitionData.Count; i++)
				{
				_emulatorDefinitionData[i].Toggled = (i == _selectedIndex);
				}
			Scroller_EmulatorDefinition.RefreshActiveCellViews();

			GameManager.instance.DisplayEmulatorDefinitionData(_emulatorDefinitionData[_selectedIndex]);
			
			// Past the last visible cell, align the selection to the bottom edge; before the
			// first, to the top, so the list scrolls one row at a time.
			if(_selectedIndex >= Scroller_EmulatorDefinition.EndCellViewsDataIndex)
				{
				Scroller_EmulatorDefinition.JumpToDataIndex(_selectedIndex, 1f, 1f, true, EnhancedScroller.TweenType.immediate, 0f, null, EnhancedScroller.LoopJumpDirection.Closest, false);
			   	}
			else if( _selectedIndex <= Scroller_EmulatorDefinition.StartCellViewsDataIndex)
			   	{
				Scroller_EmulatorDefinition.JumpToDataIndex(_selectedIndex, 0f, 0f, true, EnhancedScroller.TweenType.immediate, 0f, null, EnhancedScroller.LoopJumpDirection.Closest, false);
			   	}
			}
	}

	public void SetData(List<TextFieldModel> _data)
	{
		// Unregister data.
		if(_emulatorDefinitionData != null)
			{
			// Clearing the events whole also drops handlers that other cells still hold on the old
			// models.
			for(int i = 0; i < _emulatorDefinitionData.Count; i++)
				{
				_emulatorDefinitionData[i].ToggleChanged = null;
				_emulatorDefinitionData[i].TextChanged = null;
				_emulatorDefinitionData[i].StateChanged = null;
				}
			}
		
		// Store new data.
		_emulatorDefinitionData = _data;
		// Sort before the scroller reads the data so data indices match the sorted order.
		SortOnName();

		Scroller_EmulatorDefinition.Delegate = this;
		// Cells exist only after the scroller lays out, so selection waits until the end of the
		// frame.
		StartCoroutine(WaitAFrameSetup());
	}

	IEnumerator WaitAFrameSetup()
	{
		yield return new WaitForEndOfFrame();

		RefreshDataDisplay();
		_selectedIndex = 0;
		JumpAndSelect(0);
	}

	public void RefreshDataDisplay()
	{
		SortOnName();
		Scroller_EmulatorDefinition.ReloadData();
	}

	public void JumpAndSelect(int _dataIndex)
	{
		if(_emulatorDefinitionData == null) return;
			
		for(int i = 0; i < _emulatorDefinitionData.Count; i++)
			{
			if(i == _dataIndex)
				{
				// GetCellViewAtDataIndex gives null for a cell that is not visible, and then
				// nothing is selected.
				OnSelectedCell(Scroller_EmulatorDefinition.GetCellViewAtDataIndex(i));
				return;
				}
			}
	}
			
	public void JumpAndSelect(TextFieldModel _emuFileDefData)
	{
		if(_emulatorDefinitionData == null) return;

		// Match by Equals, not by position, since sorting can move the entry.
		int dataIndex = _emulatorDefinitionData.FindIndex(d => d.Equals(_emuFileDefData));
		if(dataIndex == -1) return;

		_selectedIndex = dataIndex;

		for(int i = 0; i < _emulatorDefinitionData.Count; i++)
			{
			_emulatorDefinitionData[i].Toggled = (i == _selectedIndex);
			}
		Scroller_EmulatorDefinition.RefreshActiveCellViews();

		GameManager.instance.DisplayEmulatorDefinitionData(_emulatorDefinitionData[_selectedIndex]);
	
		// Unlike the arrow keys, both edge cases align the selection to the top.
		if(_selectedIndex >= Scroller_EmulatorDefinition.EndCellViewsDataIndex || _selectedIndex <= Scroller_EmulatorDefinition.StartCellViewsDataIndex)
		   	{
			Scroller_EmulatorDefinition.JumpToDataIndex(_selectedIndex, 0f, 0f, true, EnhancedScroller.TweenType.immediate, 0f, null, EnhancedScroller.LoopJumpDirection.Closest, false);
		   	}
	}

	public TextFieldModel GetSelected()
	{
		// Gives null when nothing is toggled, for example before the first selection.
		for(int i = 0; i < _emulatorDefinitionData.Count; i++)
			{
			if(_emulatorDefinitionData[i].Toggled) return _emulatorDefinitionData[i];
			}
		return null;
	}

	void OnSelectedCell(EnhancedScrollerCellView cellView)
	{
		if(cellView == null) return;
	    
		// The cast requires that only EmulatorDefCellView cells reach this handler.
		_selectedIndex = ((EmulatorDefCellView)cellView).DataIndex;
		for(int i = 0; i < _emulatorDefinitionData.Count; i++)
			{
			_emulatorDefinitionData[i].Toggled = (_selectedIndex == i);
			}
		
		GameManager.instance.DisplayEmulatorDefinitionData(_emulatorDefinitionData[_selectedIndex]);
	}

	#region EnhancedScroller Handlers

	/// <summary>
	/// This tells the scroller the number of cells that should have room allocated. This should be the length of your data array.
	/// </summary>
	/// <param name="scroller">The scroller that is requesting the data size</param>
	/// <returns>The number of cells</returns>
	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		return _emulatorDefinitionData.Count;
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
		// Every row is 30 units tall.
		return 30f;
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
		EmulatorDefCellView emulatorDefCellView = scroller.GetCellView(EmulatorDefCellViewPrefab) as EmulatorDefCellView;
		// Recycled cells get the handler again, since a pooled view may come from any earlier use.
		emulatorDefCellView.selected = OnSelectedCell;
		emulatorDefCellView.SetData(dataIndex, _emulatorDefinitionData[dataIndex]);
		
		return emulatorDefCellView;
	}

	#endregion

	public void SortOnName()
	{
		// Ordinal-culture string compare; a null Key throws.
		_emulatorDefinitionData.Sort(delegate (TextFieldModel p1, TextFieldModel p2){ return p1.Key.CompareTo(p2.Key); });
	}
}
