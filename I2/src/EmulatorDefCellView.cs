/*
 * Shows one TextFieldModel in a scroller cell: its Key as text, Toggled as the selected look of
 * text and background, a non-empty Text as the path-defined dot and State as the used dot. SetData
 * detaches the cell from its previous model before attaching it to the new one, so a recycled cell
 * reacts only to its current model. OnSelected passes the cell to the handler that the owning
 * controller assigns.
 */
using EnhancedUI.EnhancedScroller;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EmulatorDefCellView : EnhancedScrollerCellView
{
	// Elements //

	public GameObject goBackground;
	public GameObject goText;
	public GameObject goDot_Used;
	public GameObject goDot_PathDefined;
	
	private TextFieldModel data = null;
	
	private int dataIndex = 0;
	public int DataIndex
	{
		get { return dataIndex; }
		private set { dataIndex = value; }
	}

	public CellViewRecycleHandler selected;
	
	public void SetData(int _dataIndex, TextFieldModel _data)
	{
		// Unregister previous data.
		if(data != null)
			{
			data.ToggleChanged -= OnSelectedChanged;
			data.StateChanged -= OnPathToEmulatorCorePathChanged;
			data.TextChanged -= OnPathToROMChanged;
			}

		DataIndex = _dataIndex;
		data = _data;

		goText.GetComponent<TMP_Text>().text = _data.Key;
		
		// Store and register new data.
		data.ToggleChanged -= OnSelectedChanged;
		data.ToggleChanged += OnSelectedChanged;

		data.StateChanged -= OnPathToEmulatorCorePathChanged;
		data.StateChanged += OnPathToEmulatorCorePathChanged;

		data.TextChanged -= OnPathToROMChanged;
		data.TextChanged += OnPathToROMChanged;

		// Applying the current values now makes a reused cell show this model without waiting for
		// a change event.
		OnSelectedChanged(data.Toggled);
		OnPathToROMChanged(data.Text);
		OnPathToEmulatorCorePathChanged(data.State);
	}

	private void OnSelectedChanged(bool _selected)
	{
		goText.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(_selected);
		goBackground.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(_selected);

	}

	private void OnPathToROMChanged(string _path)
	{
		goDot_PathDefined.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(_path != "");
	}

	private void OnPathToEmulatorCorePathChanged(bool _usedByEmulatorNative)
	{
		goDot_Used.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(_usedByEmulatorNative);
	}

	public void OnSelected()
	{
		if(selected != null) 
			{
			selected(this);
			}
	}
}
