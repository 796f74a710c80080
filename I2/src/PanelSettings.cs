using System.Collections;
using System.Linq;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every panel that PanelManager opens by its panelName. A panel slides in when opened and
/// out by PanelOffset when closed; UICancel closes it, Home and End move the focus to its first or
/// last entry. Subclasses override what they show.
/// </summary>
public class PanelSettings : MonoBehaviour
{
    public string panelName;

    // Positions for scrollToIndex.
    protected const int INDEX_TOP = 0;
    protected const int INDEX_BOTTOM = -1;

    // How far the panel moves to leave the screen: its size.
    protected Vector2 PanelOffset;

    protected Player GameInput => ReInput.players.GetPlayer(0);

    protected virtual void Awake()
    {
        PanelOffset = ((RectTransform)transform).sizeDelta;
    }

    /// <summary>
    /// Each time the panel is shown, the focus goes to its first entry, taken a frame later: on
    /// the first opening, once the panel's own Start has made its entries.
    /// </summary>
    protected virtual void OnEnable()
    {
        StartCoroutine(SelectFirstEntry());
    }

    private IEnumerator SelectFirstEntry()
    {
        yield return null;
        yield return _SelectButton(firstObject);
    }

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
        if (!PanelManager.instance.panelOpened)
            return;

        if (GameInput.GetButtonDown("UICancel"))
            PanelManager.instance.closePanel(panelName);
        else if (GameInput.GetButtonDown("Home"))
            StartCoroutine(_SelectButton(firstObject));
        else if (GameInput.GetButtonDown("End"))
            StartCoroutine(_SelectButton(lastObject));
    }

    public virtual void openPanel()
    {
        AudioManager.instance.playPanelOpen();
    }

    public virtual void openPanel(string place)
    {
        openPanel();
    }

    public virtual void closePanel()
    {
        AudioManager.instance.playPanelClose();
    }

    public virtual void DataUpdate(string _event, object _data)
    {
    }

    /// <summary>
    /// Waits until entries just built are in place, before the focus is set.
    /// </summary>
    protected IEnumerator timeToFocus()
    {
        yield return new WaitForEndOfFrame();
    }

    // The panel's entries that can take the focus, in order.
    private Selectable[] Entries()
    {
        return GetComponentsInChildren<Selectable>().Where(s => s.IsInteractable()).ToArray();
    }

    protected Selectable firstObject => Entries().FirstOrDefault();

    protected Selectable lastObject => Entries().LastOrDefault();

    /// <summary>
    /// Focuses the entry at index (INDEX_BOTTOM: the last one).
    /// </summary>
    protected IEnumerator scrollToIndex(int index)
    {
        return _SelectButton(index == INDEX_BOTTOM ? lastObject : Entries().ElementAtOrDefault(index));
    }

    /// <summary>
    /// Focuses the entry that is on (a toggle), or else the first one.
    /// </summary>
    protected IEnumerator _SelectFocusedButton()
    {
        yield return timeToFocus();
        yield return _SelectButton(Entries().OfType<Toggle>().FirstOrDefault(t => t.isOn) ?? firstObject);
    }

    /// <summary>
    /// Selects the entry, once the entries are in place, and scrolls the panel's list to it.
    /// </summary>
    protected IEnumerator _SelectButton(Selectable entry)
    {
        yield return timeToFocus();
        if (entry == null)
            yield break;

        entry.Select();

        Selectable[] entries = Entries();
        ScrollRect scrollRect = GetComponentInChildren<ScrollRect>();
        if (scrollRect != null && entries.Length > 1)
            scrollRect.verticalNormalizedPosition = 1f - (float)System.Array.IndexOf(entries, entry) / (entries.Length - 1);
    }

    /// <summary>
    /// Lays the panel's entries out again, once those just added are in place.
    /// </summary>
    protected IEnumerator RebuildLayout()
    {
        yield return timeToFocus();
        LayoutRebuilder.ForceRebuildLayoutImmediate((RectTransform)transform);
    }
}
