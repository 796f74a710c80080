using System.Collections;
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
    /// Each time the panel is shown, the focus goes to its first entry.
    /// </summary>
    protected virtual void OnEnable()
    {
        StartCoroutine(scrollToIndex(INDEX_TOP));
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
            StartCoroutine(scrollToIndex(INDEX_TOP));
        else if (GameInput.GetButtonDown("End"))
            StartCoroutine(scrollToIndex(INDEX_BOTTOM));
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

    /// <summary>
    /// Selects the entry at index (INDEX_BOTTOM: the last one) among the panel's interactable
    /// entries, and scrolls its list to the top or the bottom.
    /// </summary>
    protected IEnumerator scrollToIndex(int index)
    {
        yield return timeToFocus();

        Selectable[] entries = GetComponentsInChildren<Selectable>();
        if (entries.Length == 0)
            yield break;

        int position = index == INDEX_BOTTOM ? entries.Length - 1 : Mathf.Min(index, entries.Length - 1);
        entries[position].Select();

        ScrollRect scrollRect = GetComponentInChildren<ScrollRect>();
        if (scrollRect != null)
            scrollRect.verticalNormalizedPosition = index == INDEX_BOTTOM ? 0f : 1f;
    }
}
