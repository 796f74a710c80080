/*
 * Drives three EnhancedScroller lists that all show the same user-system list and keeps a single
 * selection across them. SetData takes a new list, detaches callbacks from the old items, sorts by
 * username, makes this controller the data source for all three scrollers, and selects the first
 * row after the frame ends. Update moves the selection with the player's up and down UI arrow
 * buttons, while clicking a cell goes through UserSystemCellView to OnCellSelected. Each selection
 * change sets every item's Selected flag and passes the chosen item to GameManager for display.
 * UserSystemCellView binds a recycled row to one item's text, selection and sync callbacks.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using System;
using TMPro;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class ScrollerController_UserSystem : MonoBehaviour, ICellDataSource
{

    /// <summary>
    /// Shared by all three scrollers, so its order after sorting is the data index every cell and
    /// _selectedIndex refer to.
    /// </summary>
    private List<ItemSource> _data;



    public EnhancedScroller Scroller_UserSystem;
    public EnhancedScroller Scroller_UserSystem_DbEdit;
    public EnhancedScroller Scroller_UserSystem_DbUpdate;
    public UserSystemCellView UserSystemCellViewPrefab;

    /// <summary>
    /// An index into _data, not into a scroller's visible cells.
    /// </summary>
    public int _selectedIndex;


    private void Awake()
    {
        OnCellSelected(null);
    }

    void Update()
    {
        var changed = false;
        // Up and down are handled as an if/else if, so a frame where both are pressed moves the
        // selection up only.
        if (GameManager.instance.player.GetButtonDown("UIArrowUp"))
        {
            if (EventSystem.current.currentSelectedGameObject == null) return;
            // The scroller is found as the grandparent of the focused object, so arrows only act
            // while focus is on a cell inside one of the three scrollers.
            var scr = EventSystem.current.currentSelectedGameObject.transform.parent.parent.gameObject.GetComponent<EnhancedScroller>();
            if (scr != null && (scr == Scroller_UserSystem || scr == Scroller_UserSystem_DbEdit || scr == Scroller_UserSystem_DbUpdate))
            {
                // Clamping stops at the ends: at index 0, pressing up gives Clamp(-1, 0, n-1) = 0,
                // so the selection stays on the first row.
                _selectedIndex = Mathf.Clamp(_selectedIndex - 1, 0, GetNumberOfCells(scr) - 1);
                changed = true;
            }
        }
        else if (GameManager.instance.player.GetButtonDown("UIArrowDown"))
        {
            if (EventSystem.current.currentSelectedGameObject == null) return;
            var scr = EventSystem.current.currentSelectedGameObject.transform.parent.parent.gameObject.GetComponent<EnhancedScroller>();
            if (scr != null && (scr == Scroller_UserSystem || scr == Scroller_UserSystem_DbEdit || scr == Scroller_UserSystem_DbUpdate))
            {
                _selectedIndex = Mathf.Clamp(_selectedIndex + 1, 0, GetNumberOfCells(scr) - 1);
                changed = true;
            }
        }


        // The count check keeps an empty list from being indexed when an arrow was pressed.
        if (changed && _data.Count > 0)
        {
            for (var i = 0; i < _data.Count; i++)
            {
                _data[i].Selected = i == _selectedIndex;
            }
            // Only the main scroller is refreshed and scrolled here, even when the arrow came from
            // one of the other two.
            Scroller_UserSystem.RefreshActiveCellViews();
            GameManager.instance.DisplayUserSystemsData(_data[_selectedIndex]);

            // If the new index sits at or past the last visible row, the jump uses offsets of 1,
            // which line the cell up with the far end of the view. An index at or before the first
            // visible row is jumped to with default offsets instead.
            if (_selectedIndex >= Scroller_UserSystem.EndDataIndex)
            {
                Scroller_UserSystem.JumpToDataIndex(_selectedIndex, 1, 1);
            }
            else if (_selectedIndex <= Scroller_UserSystem.StartDataIndex)
            {
                Scroller_UserSystem.JumpToDataIndex(_selectedIndex);
            }
        }

    }

    void Start()
    {

    }

    public void SetData(List<ItemSource> _data)
    {
        // Assigning null clears every subscriber, including the cell views bound to the old items,
        // so old items stop driving rows that may now show new data.
        if (this._data != null)
        {
            for (var i = 0; i < this._data.Count; i++)
            {
                this._data[i].OnSelected = null;
                this._data[i].OnSetText = null;
                this._data[i].OnSync = null;
            }
        }
        this._data = _data;
        SortByUserName();
        // All three scrollers take rows, counts and sizes from this one object.
        Scroller_UserSystem.Delegate = this;
        Scroller_UserSystem_DbEdit.Delegate = this;
        Scroller_UserSystem_DbUpdate.Delegate = this;
        // Selection is put off to the end of the frame, giving the reloaded scroller time to
        // create its cell views, because selection only works on a cell that exists.
        StartCoroutine(lateUpdate());
    }

    IEnumerator lateUpdate()
    {
        yield return new WaitForEndOfFrame();
        _selectedIndex = 0;
        // If no visible cell exists for index 0, OnCellSelected gets null and returns, and nothing
        // is selected.
        JumpAndSelect(0);
    }

    // username refreshed and user status refreshed. Needs to be rearranged by username.
    public void RefreshDataDisplay()
    {
        // Sorting before reloading keeps the data indexes the cells get in line with the new
        // username order.
        SortByUserName();
        Scroller_UserSystem.ReloadData();
        Scroller_UserSystem_DbEdit.ReloadData();
        Scroller_UserSystem_DbUpdate.ReloadData();
    }

    public void JumpAndSelect(string username)
    {
        if (_data == null) return;
        for (var i = 0; i < _data.Count; i++)
        {
            // Matching is against each item's userId. A match whose row is not visible yields a
            // null cell, which OnCellSelected ignores.
            if (_data[i].userId == username)
            {
                var cell = Scroller_UserSystem.GetCellViewAtDataIndex(i);
                OnCellSelected(cell);
                break;
            }
        }
    }

    public void JumpAndSelect(int __data)
    {
        if (_data == null) return;
        for (var i = 0; i < _data.Count; i++)
        {
            if (i == __data)
            {
                var cell = Scroller_UserSystem.GetCellViewAtDataIndex(i);
                OnCellSelected(cell);
                break;
            }
        }
    }

    public ItemSource GetSelected()
    {
        // Returns the first item flagged Selected, or null if none is.
        for (var i = 0; i < _data.Count; i++)
        {
            if (_data[i].Selected)
            {
                return _data[i];
            }
        }
        return null;
    }


    void OnCellSelected(EnhancedScrollerCellView cellView)
    {
        if (cellView == null) return;
        // CellIndex holds the data index set in UserSystemCellView.SetData, so the selection
        // follows the item and not the row's position on screen.
        _selectedIndex = (cellView as UserSystemCellView).CellIndex;
        for (var i = 0; i < _data.Count; i++)
        {
            _data[i].Selected = _selectedIndex == i;
        }
        GameManager.instance.DisplayUserSystemsData(_data[_selectedIndex]);
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        // The scroller argument is ignored: all three lists report the same count.
        return _data.Count;
    }

    public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
    {
        // Every row has a fixed size of 30, whatever the data.
        return 30;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        // The cell comes from the scroller's recycle pool, so it may still be bound to another
        // item until SetData rebinds it.
        var cellView = scroller.GetCellView(UserSystemCellViewPrefab) as UserSystemCellView;
        cellView.selected = OnCellSelected;
        cellView.SetData(dataIndex, _data[dataIndex]);
        return cellView;
    }

    public void SortByUserName()
    {
        // This uses string.CompareTo, a culture-sensitive comparison. A null username on the left
        // side of a comparison throws.
        _data.Sort((p1, p2) => p1.username.CompareTo(p2.username));
    }


}

public class UserSystemCellView : EnhancedScrollerCellView
{
    /// <summary>
    /// Cell views are reused, so this field tracks the item whose events this cell currently
    /// listens to.
    /// </summary>
    private ItemSource userSystem;

    public GameObject goBackground;
    public GameObject goText;
    public GameObject goDot;

    public int CellIndex { get; private set; }

    public CellViewHandler selected;

    public void SetData(int dataIndex, ItemSource _data)
    {
        // Detaching from the previous item stops a recycled cell from being repainted by the item
        // it used to show.
        if (userSystem != null)
        {
            userSystem.OnSetText -= OnSetText;
            userSystem.OnSelected -= OnSelected;
            userSystem.OnSync -= OnSync;
        }

        this.CellIndex = dataIndex;
        this.userSystem = _data;
        // Removing each handler before adding it keeps a single subscription when the same item is
        // bound again.
        this.userSystem.OnSetText -= OnSetText;
        this.userSystem.OnSetText += OnSetText;
        this.userSystem.OnSelected -= OnSelected;
        this.userSystem.OnSelected += OnSelected;
        this.userSystem.OnSync -= OnSync;
        this.userSystem.OnSync += OnSync;

        // The current values are pushed once right away, because the events only fire on later
        // changes.
        OnSetText(_data.username);
        OnSelected(_data.Selected);
        OnSync(_data.Synced);
    }

    private void OnSelected(bool selected)
    {
        goBackground.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(selected);
        goText.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(selected);
    }

    private void OnSetText(string text)
    {
        goText.GetComponent<TMP_Text>().text = text;
    }

    private void OnSync(string text)
    {
        // The sync state arrives as a string, and only the exact text "True" lights the dot. Any
        // other value, including "true", switches it off.
        goDot.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(text == "True" ? true : false);
    }

    // This function gets called by the cell click event
    public void OnSelected()
    {
        // Forwards the click to the handler the controller set in GetCellView. If no handler is
        // set, the click does nothing.
        selected?.Invoke(this);
    }


}
