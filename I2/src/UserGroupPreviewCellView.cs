/*
 * Fills two text labels from a name/value pair. It does not subscribe to any events, so it shows
 * the values as they were when SetData was called.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using TMPro;

public class UserGroupPreviewCellView : EnhancedScrollerCellView
{
	public GameObject goText_Name;
	public GameObject goText_System;

	private NameValuePair _data;
	
	private int _indexCell;
	public int CellIndex { get { return _indexCell; } private set { _indexCell = value; } }
	
	public void SetData(int dataIndex, NameValuePair _data)
	{
		CellIndex = dataIndex;
		this._data = _data;

		goText_Name.GetComponent<TMP_Text>().text = _data.Name;
		goText_System.GetComponent<TMP_Text>().text = _data.Value;
	}
}
