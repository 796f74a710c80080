/*
 * Supplies a list of GameRecord rows to an EnhancedScroller as its data source and tracks both a
 * cursor row and per-record IsSelected flags. SetData swaps in a new list, sorts it, registers
 * this object as the scroller's delegate, and after the frame ends selects row zero. Clicks come
 * back from each cell view through the selected callback into Selected, which applies plain,
 * control, shift or shift+control rules; arrow keys in Update move the cursor and scroll it into
 * view. Sorting reorders the shared list in place and reloads the scroller, so a data index always
 * means the record currently at that position.
 */
using UnityEngine;
using UnityEngine.UI;
using EnhancedUI;
using EnhancedUI.EnhancedScroller;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine.EventSystems;

public class ScrollerController_DatabaseItem : MonoBehaviour, ICellDataSource
{
	/// <summary>
	/// Null until SetData runs; the list order is the scroller's row order, so every sort changes
	/// which record a given data index refers to.
	/// </summary>
	private List<GameRecord> _data = null;

	public EnhancedScroller Scroller_DatabaseItem;
	public DatabaseItemCellView DatabaseItemCellViewPrefab;

	/// <summary>
	/// Cursor row as an index into _data, moved by clicks and arrow keys.
	/// </summary>
	public int _selectedIndex = 0;

	/// <summary>
	/// Anchor for shift range selection; only a control-click or a plain click moves it.
	/// </summary>
	private int lastSelectedIndex = 0;

	private void Awake()
	{
		Selected(null);
	}

	private void Update()
	{
		bool indexChange = false;

		// get arrow input while in database edit mode
		if (GameManager.instance.player.GetButtonDown("UIArrowUp"))
		{
			if (EventSystem.current.currentSelectedGameObject == null) { return; }
			// Arrows act only when the focused object's grandparent carries this controller's
			// scroller; focus in any other list leaves the cursor alone.
			var scroller = EventSystem.current.currentSelectedGameObject.transform.parent.parent.gameObject.GetComponent<EnhancedScroller>();
			if (scroller != null && scroller == Scroller_DatabaseItem)
			{
				// Clamp keeps the cursor on a real row: with 5 rows at index 0, Up gives Clamp(-1,
				// 0, 4) = 0.
				_selectedIndex = Mathf.Clamp(_selectedIndex - 1, 0, GetNumberOfCells(scroller) - 1);
				indexChange = true;
			}
		}
		else if (GameManager.instance.player.GetButtonDown("UIArrowDown"))
		{
			if (EventSystem.current.currentSelectedGameObject == null) { return; }
			var scroller = EventSystem.current.currentSelectedGameObject.transform.parent.parent.gameObject.GetComponent<EnhancedScroller>();
			if (scroller != null && scroller == Scroller_DatabaseItem)
			{
				_selectedIndex = Mathf.Clamp(_selectedIndex + 1, 0, GetNumberOfCells(scroller) - 1);
				indexChange = true;
			}

		}

		// Arrow movement collapses the selection to the cursor row alone, then repaints visible
		// cells and shows that record's details.
		if (indexChange && _data.Count > 0)
		{
			for (int i = 0; i < _data.Count; i++)
			{
				_data[i].IsSelected = (i == _selectedIndex);
			}
			Scroller_DatabaseItem.RefreshActiveCellViews();
			GameManager.instance.DisplayDatabaseItemData(_data[_selectedIndex]);

			// Rows past the visible end are aligned to the far edge (offset 1.0) and rows before
			// the visible start to the near edge (offset 0.0), with no tween, so the cursor stays
			// on screen.
			if (_selectedIndex >= Scroller_DatabaseItem.EndDataIndex)
			{
				Scroller_DatabaseItem.JumpToDataIndex(_selectedIndex, 1.0f, 1.0f, true, EnhancedScroller.TweenType.immediate, 0.0f, null);
			}
			else if (_selectedIndex <= Scroller_DatabaseItem.StartDataIndex)
			{
				Scroller_DatabaseItem.JumpToDataIndex(_selectedIndex, 0.0f, 0.0f, true, EnhancedScroller.TweenType.immediate, 0.0f, null);
			}
		}
	}

	void Start()
	{
	}

	public void SetData(List<GameRecord> aData)
	{
		// release model event handlers
		if (_data != null)
		{
			// Dropping every change handler on the outgoing records stops them from calling into
			// whatever subscribed to them while they were shown.
			for (int i = 0; i < _data.Count; i++)
			{
				_data[i].SelectedChanged = null;
				_data[i].HiddenChanged = null;
				_data[i].OwnedChanged = null;
				_data[i].RecommendedChanged = null;
				_data[i].CompletedChanged = null;
				_data[i].LockedChanged = null;
				_data[i].VerifiedChanged = null;
				_data[i].PinnedChanged = null;
				_data[i].ArchivedChanged = null;
				_data[i].PrivateChanged = null;
				_data[i].ScannedChanged = null;
				_data[i].BackedUpChanged = null;
				_data[i].DescriptionChanged = null;
			}
		}

		_data = aData;
		SortOnDescription(true);
		// From here the scroller asks this object for row count, row height and cell views.
		Scroller_DatabaseItem.DelegateUser = this;
		// Deferring to the end of the frame gives the scroller time to build cell views before
		// JumpAndSelect looks one up.
		StartCoroutine(CallJumpAndSelect());
	}

	private IEnumerator CallJumpAndSelect()
	{
		yield return new WaitForEndOfFrame();
		_selectedIndex = 0;
		JumpAndSelect(_selectedIndex);
	}

	public void RefreshDataDisplay()
	{
		// Re-sorts ascending with the current name-or-title mode, then reloads so rows rebind to
		// the new order.
		SetToSortOnDescription(true);
		Scroller_DatabaseItem.ReloadData();
	}

	/// <summary>
	/// Finds the row whose index equals aNodeId; an index outside the list selects nothing, and if
	/// the scroller returns no cell view, Selected returns without changing anything.
	/// </summary>
	public void JumpAndSelect(int aNodeId)
	{
		if (_data == null) { return; }
		for (int i = 0; i < _data.Count; i++)
		{
			if (i == aNodeId)
			{
				Selected(Scroller_DatabaseItem.GetCellViewAtDataIndex(i));
				break;
			}
		}
	}

	/// <summary>
	/// Each public sort follows this pattern: sort _data in place, then ReloadData so cells rebind;
	/// direction true means ascending.
	/// </summary>
	public void SortOnDescription(bool direction)
	{
		SetToSortOnDescription(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SortOnEmulator(bool direction)
	{
		SetToSortOnEmulator(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SortOnFavorite(bool direction)
	{
		SetToSortOnFavorite(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SortOnTagged(bool direction)
	{
		SetToSortOnTagged(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SortOnVertical(bool direction)
	{
		SetToSortOnVertical(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SortOnRelease(bool direction)
	{
		SetToSortOnRelease(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SortOnPlayers(bool direction)
	{
		SetToSortOnPlayers(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SortOnGenre(bool direction)
	{
		SetToSortOnGenre(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SortOnOverview(bool direction)
	{
		SetToSortOnOverview(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SortOnRom(bool direction)
	{
		SetToSortOnRom(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SortOnScreenshot(bool direction)
	{
		SetToSortOnScreenshot(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SortOnVideo(bool direction)
	{
		SetToSortOnVideo(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SortOnCover(bool direction)
	{
		SetToSortOnCover(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SortOnLogo(bool direction)
	{
		SetToSortOnLogo(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SortOnMedium(bool direction)
	{
		SetToSortOnMedium(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SortOnArt(bool direction)
	{
		SetToSortOnArt(direction);
		Scroller_DatabaseItem.ReloadData();
	}

	public void SelectAll()
	{
		if (_data == null) { return; }
		for (int i = 0; i < _data.Count; i++)
		{
			_data[i].IsSelected = true;
		}
		// Bulk selection skips the cursor logic and only asks GameManager to refresh the view and
		// counts.
		GameManager.instance.refreshViewAndStats();
	}

	public void SelectNone()
	{
		if (_data == null) { return; }
		for (int i = 0; i < _data.Count; i++)
		{
			_data[i].IsSelected = false;
		}
		GameManager.instance.refreshViewAndStats();
	}

	public void SelectReverse()
	{
		if (_data == null) { return; }
		for (int i = 0; i < _data.Count; i++)
		{
			_data[i].IsSelected = !_data[i].IsSelected;
		}
		GameManager.instance.refreshViewAndStats();
	}

	public void SelectItemContains(string aValue, bool searchDescription)
	{
		if (_data == null) { return; }
		// Matching is a case-insensitive substring test, so an empty search string selects every
		// record.
		string searchValue = aValue.ToLower();
		for (int i = 0; i < _data.Count; i++)
		{
			if (searchDescription)
			{
				_data[i].IsSelected = (_data[i].Name.ToLower().Contains(searchValue));
			} else
			{
				_data[i].IsSelected = (_data[i].Title.ToLower().Contains(searchValue));
			}
		}
		GameManager.instance.refreshViewAndStats();
	}

	/// <summary>
	/// Groups adjacent records whose text before the first "(" is identical, then within each group
	/// of two or more selects by whether the bracketed tail contains the search value.
	/// </summary>
	public void SelectDuplicateContains(string aValue, bool selectFirst, bool searchDescription)
	{
		if (_data == null) { return; }
		// sort by description
		string currentValue;
		// groupSuffix holds the text before the first "(" and groupPrefix the tail from "(" onward
		// in upper case; groupName is the previous record's base text.
		string groupPrefix = "", groupSuffix = "";
		int groupIndexPrefix = -1;
		string groupName = "";

		bool groupContainsValue = false;

		// Upper-casing both the search value and each tail makes the Contains tests
		// case-insensitive.
		string searchValue = aValue.ToUpper();
		Dictionary<GameRecord, string> items = new Dictionary<GameRecord, string>();

		// Sorting first places records with the same base text next to each other; any earlier
		// selection is cleared.
		SortOnDescription(true);
		SelectNone();

		foreach (GameRecord model in _data)
		{
			currentValue = searchDescription ? model.Name : model.Title;

			// group parsing
			groupSuffix = currentValue;
			groupPrefix = "";
			groupIndexPrefix = currentValue.IndexOf("(");
			// A record without "(" uses its whole text as the base and an empty tail, so a
			// non-empty search never matches it.
			if (groupIndexPrefix > -1)
			{
				groupSuffix = currentValue.Substring(0, groupIndexPrefix);
				groupPrefix = currentValue.Substring(groupIndexPrefix).ToUpper();
			}

			// compare with previous
			if (groupSuffix == groupName)
			{
				// add to group list
				items.Add(model, groupPrefix);
			} else
			{
				// group is full, parse the list
				if (items.Count > 1)
				{
					// Runs when the base text changes, closing the previous group; groups with
					// only one record are left unselected.
					groupContainsValue = false;

					// check if any group value matches
					foreach (KeyValuePair<GameRecord, string> item in items)
					{
						if (item.Value.Contains(searchValue))
						{
							groupContainsValue = true;
							break;
						}
					}

					// leave the selection on this group cleared if there is no value that matches
					if (groupContainsValue)
					{
						// search for selected or not
						if (selectFirst)
						{
							// select everything that matches the search value
							foreach (KeyValuePair<GameRecord, string> item in items)
							{
								// Example: group "Game (USA)", "Game (Europe)" with search "usa":
								// selectFirst true selects only the USA record, false selects only
								// the Europe record.
								item.Key.IsSelected = item.Value.Contains(searchValue);
							}
						} else
						{
							// deselect everything that matches the search value
							foreach (KeyValuePair<GameRecord, string> item in items)
							{
								item.Key.IsSelected = !item.Value.Contains(searchValue);
							}
						}
					}
				}
				// clear items list and add new item because formating changed
				items.Clear();
				// The current record opens the next group.
				items.Add(model, groupPrefix);
			}
			// refresh previous
			groupName = groupSuffix;
		}
		// parse the last group, which no following entry closes
		if (items.Count > 1 && items.Values.Any(v => v.Contains(searchValue)))
		{
			// The final group has no following record to close it, so it gets the same rule after
			// the loop.
			foreach (KeyValuePair<GameRecord, string> item in items)
			{
				item.Key.IsSelected = selectFirst ? item.Value.Contains(searchValue) : !item.Value.Contains(searchValue);
			}
		}
		GameManager.instance.refreshViewAndStats();
	}


	/// <summary>
	/// Writes Description on every selected record; none of the SetSelected methods trigger a
	/// refresh.
	/// </summary>
	public void SetSelectedEmulator(string aValue)
	{
		if (_data == null) { return; }
		for (int i = 0; i < _data.Count; i++)
		{
			if (_data[i].IsSelected)
			{
				_data[i].Description = aValue;
			}
		}
	}

	public void SetSelectedVisible(bool aValue)
	{
		if (_data == null) { return; }
		for (int i = 0; i < _data.Count; i++)
		{
			if (_data[i].IsSelected)
			{
				// Writes the inverse of aValue into IsCompleted.
				_data[i].IsCompleted = !aValue;
			}
		}
	}

	public void SetSelectedFavorite(bool aValue)
	{
		if (_data == null) { return; }
		for (int i = 0; i < _data.Count; i++)
		{
			if (_data[i].IsSelected)
			{
				// Writes aValue into IsHidden.
				_data[i].IsHidden = aValue;
			}
		}
	}

	public void SetSelectedTagged(bool aValue)
	{
		if (_data == null) { return; }
		for (int i = 0; i < _data.Count; i++)
		{
			if (_data[i].IsSelected)
			{
				// Writes aValue into IsOwned.
				_data[i].IsOwned = aValue;
			}
		}
	}

	public void RemoveTaggedPropertyOnEverything()
	{
		if (_data == null) { return; }
		for (int i = 0; i < _data.Count; i++)
		{
			// Clears IsOwned on every record, selected or not.
			_data[i].IsOwned = false;
		}
	}

	/// <summary>
	/// Returns the first selected record in current list order, or null when nothing is selected or
	/// no data is set.
	/// </summary>
	public GameRecord GetSelected()
	{
		if (_data == null) { return null; }
		for (int i = 0; i < _data.Count; i++)
		{
			if (_data[i].IsSelected)
			{
				return _data[i];
			}
		}
		return null;
	}

	public List<GameRecord> GetSelectedList()
	{
		// Null means no data set; an empty list means data exists but nothing is selected.
		if (_data == null) { return null; }
		List<GameRecord> selection = new List<GameRecord>();
		for (int i = 0; i < _data.Count; i++)
		{
			if (_data[i].IsSelected)
			{
				selection.Add(_data[i]);
			}
		}
		return selection;
	}

	public int GetSelectedCount()
	{
		if (_data == null) { return 0; }
		int counter = 0;
		for (int i = 0; i < _data.Count; i++)
		{
			if (_data[i].IsSelected)
			{
				counter++;
			}
		}
		return counter;
	}

	private void Selected(EnhancedScrollerCellView aCellView)
	{
		if (aCellView == null) { return; }

		// Cells are only created by GetCellView from the DatabaseItemCellView prefab, so the cast
		// holds.
		_selectedIndex = (aCellView as DatabaseItemCellView).dataIndex;

		// mouse click while shift key down + control
		if (GameManager.instance.player.GetButton("UIModifier_Shift") && GameManager.instance.player.GetButton("UIModifier_Control"))
		{
			// Shift+Control copies the anchor's state onto the whole range and leaves rows outside
			// it untouched; the anchor is not moved. Example: anchor 2 selected, click 5 selects
			// rows 2 to 5.
			for (int i = Mathf.Min(lastSelectedIndex,_selectedIndex); i <= Mathf.Max(lastSelectedIndex, _selectedIndex); i++)
			{
				_data[i].IsSelected = _data[lastSelectedIndex].IsSelected;
			}
		}
		// mouse click while control key pressed
		else if (GameManager.instance.player.GetButton("UIModifier_Control"))
		{
			// Control toggles the clicked row alone and makes it the new anchor.
			_data[_selectedIndex].IsSelected = !_data[_selectedIndex].IsSelected;
			lastSelectedIndex = _selectedIndex;
		}
		// mouse click while shift key pressed
		else if (GameManager.instance.player.GetButton("UIModifier_Shift"))
		{
			// Shift selects exactly the anchor-to-click range and clears every other row: anchor
			// 3, click 1 leaves rows 1 to 3 selected.
			for (int i = 0; i < _data.Count; i++)
			{
				_data[i].IsSelected = ((Mathf.Min(lastSelectedIndex, _selectedIndex) <= i && i <= Mathf.Max(lastSelectedIndex, _selectedIndex)));
			}
		}
		else
		{
			// A plain click selects only the clicked row and moves the anchor there.
			for (int i = 0; i < _data.Count; i++)
			{
				_data[i].IsSelected = (_selectedIndex == i);
				lastSelectedIndex = _selectedIndex;
			}
		}

		// Every click path ends by showing the clicked record and refreshing the view and counts.
		GameManager.instance.DisplayDatabaseItemData(_data[_selectedIndex]);
		GameManager.instance.refreshViewAndStats();
	}

	#region EnhancedScrollerCellView

	public int GetNumberOfCells(EnhancedScroller scroller)
	{
		// Assumes SetData has already run, since _data is read without a null check.
		return _data.Count; // Total Game List
	}

	public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
	{
		// Every row has the same fixed height of 30 units.
		return 30.0f; // List Item Height
	}

	public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
	{
		// Takes a recycled or new cell from the scroller's pool, routes its click callback to
		// Selected and binds it to the record at dataIndex.
		DatabaseItemCellView cellView = scroller.GetCellView(DatabaseItemCellViewPrefab) as DatabaseItemCellView;
		cellView.selected = Selected;
		cellView.SetData(dataIndex, _data[dataIndex]);
		return cellView;
	}

	private void SetToSortOnDescription(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// The flag is read on every comparison, choosing Name or Title; there is no
			// tie-breaker, so equal keys may end up in any order.
			if (GameManager.instance.DbEditDisplayDescription)
			{
				if (!direction)
				{
					return p2.Name.CompareTo(p1.Name);
				}
				else
				{
					return p1.Name.CompareTo(p2.Name);
				}
			} else
			{
				if (!direction)
				{
					return p2.Title.CompareTo(p1.Title);
				}
				else
				{
					return p1.Title.CompareTo(p2.Title);
				}
			}
		});
	}

	private void SetToSortOnEmulator(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// Sorts by Description; ties always fall back to Name ascending, whatever the
			// direction.
			int compareResult = direction ? p1.Description.CompareTo(p2.Description) : p2.Description.CompareTo(p1.Description);
			return (compareResult != 0) ? compareResult : p1.Name.CompareTo(p2.Name);
		});
	}

	private void SetToSortOnFavorite(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// Sorts by IsHidden; false compares below true, so ascending lists false first.
			int compareResult = direction ? p1.IsHidden.CompareTo(p2.IsHidden) : p2.IsHidden.CompareTo(p1.IsHidden);
			return (compareResult != 0) ? compareResult : p1.Name.CompareTo(p2.Name);
		});
	}

	private void SetToSortOnTagged(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// Sorts by IsOwned, ties by Name.
			int compareResult = direction ? p1.IsOwned.CompareTo(p2.IsOwned) : p2.IsOwned.CompareTo(p1.IsOwned);
			return (compareResult != 0) ? compareResult : p1.Name.CompareTo(p2.Name);
		});
	}

	private void SetToSortOnVertical(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// Sorts by IsInstalled, ties by Name.
			int compareResult = direction ? p1.IsInstalled.CompareTo(p2.IsInstalled) : p2.IsInstalled.CompareTo(p1.IsInstalled);
			return (compareResult != 0) ? compareResult : p1.Name.CompareTo(p2.Name);
		});
	}

	private void SetToSortOnRelease(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// Sorts by Publisher, ties by Name.
			int compareResult = direction ? p1.Publisher.CompareTo(p2.Publisher) : p2.Publisher.CompareTo(p1.Publisher);
			return (compareResult != 0) ? compareResult : p1.Name.CompareTo(p2.Name);
		});
	}

	private void SetToSortOnPlayers(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// Sorts by Language, ties by Name.
			int compareResult = direction ? p1.Language.CompareTo(p2.Language) : p2.Language.CompareTo(p1.Language);
			return (compareResult != 0) ? compareResult : p1.Name.CompareTo(p2.Name);
		});
	}

	private void SetToSortOnGenre(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// Sorts by Region, ties by Name.
			int compareResult = direction ? p1.Region.CompareTo(p2.Region) : p2.Region.CompareTo(p1.Region);
			return (compareResult != 0) ? compareResult : p1.Name.CompareTo(p2.Name);
		});
	}

	private void SetToSortOnOverview(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// Sorts by IsLocked, ties by Name.
			int compareResult = direction ? p1.IsLocked.CompareTo(p2.IsLocked) : p2.IsLocked.CompareTo(p1.IsLocked);
			return (compareResult != 0) ? compareResult : p1.Name.CompareTo(p2.Name);
		});
	}

	private void SetToSortOnRom(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// Sorts by IsRecommended, ties by Name.
			int compareResult = direction ? p1.IsRecommended.CompareTo(p2.IsRecommended) : p2.IsRecommended.CompareTo(p1.IsRecommended);
			return (compareResult != 0) ? compareResult : p1.Name.CompareTo(p2.Name);
		});
	}

	private void SetToSortOnScreenshot(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// Sorts by IsVerified, ties by Name.
			int compareResult = direction ? p1.IsVerified.CompareTo(p2.IsVerified) : p2.IsVerified.CompareTo(p1.IsVerified);
			return (compareResult != 0) ? compareResult : p1.Name.CompareTo(p2.Name);
		});
	}

	private void SetToSortOnVideo(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// Sorts by IsPinned, ties by Name.
			int compareResult = direction ? p1.IsPinned.CompareTo(p2.IsPinned) : p2.IsPinned.CompareTo(p1.IsPinned);
			return (compareResult != 0) ? compareResult : p1.Name.CompareTo(p2.Name);
		});
	}

	private void SetToSortOnCover(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// Sorts by IsArchived, ties by Name.
			int compareResult = direction ? p1.IsArchived.CompareTo(p2.IsArchived) : p2.IsArchived.CompareTo(p1.IsArchived);
			return (compareResult != 0) ? compareResult : p1.Name.CompareTo(p2.Name);
		});
	}

	private void SetToSortOnLogo(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// Sorts by IsPrivate, ties by Name.
			int compareResult = direction ? p1.IsPrivate.CompareTo(p2.IsPrivate) : p2.IsPrivate.CompareTo(p1.IsPrivate);
			return (compareResult != 0) ? compareResult : p1.Name.CompareTo(p2.Name);
		});
	}

	private void SetToSortOnMedium(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// Sorts by IsScanned, ties by Name.
			int compareResult = direction ? p1.IsScanned.CompareTo(p2.IsScanned) : p2.IsScanned.CompareTo(p1.IsScanned);
			return (compareResult != 0) ? compareResult : p1.Name.CompareTo(p2.Name);
		});
	}

	private void SetToSortOnArt(bool direction)
	{
		if (_data == null) { return; }
		_data.Sort((p1, p2) =>
		{
			// Sorts by IsBackedUp, ties by Name.
			int compareResult = direction ? p1.IsBackedUp.CompareTo(p2.IsBackedUp) : p2.IsBackedUp.CompareTo(p1.IsBackedUp);
			return (compareResult != 0) ? compareResult : p1.Name.CompareTo(p2.Name);
		});
	}

	#endregion
}
