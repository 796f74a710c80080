/*
 * A check-mark row for a system entry. SetData moves its selectedChanged subscription from the
 * previous entry to the new one, shows the path, and applies the current selection. The public
 * OnSelected sends clicks to the controller.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using TMPro;

public class UserGroupSystemsCellView : EnhancedScrollerCellView
{
	public GameObject goText;
	public GameObject goPseudoToogle_CkeckMark;

	private UserGroupSystemEntry _data;

	public int CellIndex { get; private set; }

	public CellViewRefreshHandler selected;

	public void SetData(int dataIndex, UserGroupSystemEntry _data)
	{
		if (this._data != null)
		{
			this._data.selectedChanged -= OnEnabled;
		}

		CellIndex = dataIndex;
		this._data = _data;
		goText.GetComponent<TMP_Text>().text = _data.Data.Path;

		// Removing before adding stops duplicate handlers when the same entry is bound again.
		this._data.selectedChanged -= OnEnabled;
		this._data.selectedChanged += OnEnabled;

		OnEnabled(_data.IsSelected);
	}

	private void OnEnabled(bool newVal)
	{
		goText.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(newVal);
		// The check mark and the text colour both follow the same flag, so they stay in step.
		goPseudoToogle_CkeckMark.SetActive(newVal);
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
