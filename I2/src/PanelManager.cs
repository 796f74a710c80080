using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opens and closes the panels by name (their panelName; "Theme" is the theme's own panel), one at
/// a time, and shows the messages of the program in its message texts: the newest message shows
/// until it is stopped, replaced or its time is up, then the one before it shows again.
/// </summary>
public class PanelManager : MonoBehaviour
{
    public static PanelManager instance;

    [HideInInspector] public bool panelOpened;

    public Text messageTitle;
    public Text messageText;

    private readonly Dictionary<string, PanelSettings> panels = new Dictionary<string, PanelSettings>();
    private PanelSettings currentPanel;
    private readonly List<Message> messages = new List<Message>();

    private class Message
    {
        public string id;
        public string title;
        public string text;
        public float endTime;
    }

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);

        foreach (PanelSettings panel in GetComponentsInChildren<PanelSettings>(true))
            panels[panel.panelName] = panel;

        ShowLastMessage();
    }

    void Update()
    {
        if (messages.RemoveAll(m => Time.time >= m.endTime) > 0)
            ShowLastMessage();
    }

    public void SetThemePanel(GameObject panel)
    {
        PanelSettings themePanel = panel.GetComponent<PanelSettings>();
        themePanel.panelName = "Theme";
        panels["Theme"] = themePanel;
    }

    public void openPanel(string name)
    {
        openPanel(name, null);
    }

    /// <summary>
    /// Closes the panel that is open, if another, and opens the named one (at place, when given).
    /// </summary>
    public void openPanel(string name, string place)
    {
        PanelSettings panel;
        if (!panels.TryGetValue(name, out panel) || panel == null)
        {
            Debug.LogWarning("No panel named " + name);
            return;
        }

        if (currentPanel != null && currentPanel != panel)
            currentPanel.closePanel();

        currentPanel = panel;
        panelOpened = true;

        if (place == null)
            panel.openPanel();
        else
            panel.openPanel(place);
    }

    public void closePanel(string name)
    {
        if (currentPanel == null || currentPanel.panelName != name)
            return;

        PanelSettings panel = currentPanel;
        currentPanel = null;
        panelOpened = false;
        panel.closePanel();
    }

    public void closeAllPanels()
    {
        if (currentPanel != null)
            closePanel(currentPanel.panelName);
    }

    public void DataUpdate(string panelName, string _event, object _data)
    {
        PanelSettings panel;
        if (panels.TryGetValue(panelName, out panel) && panel != null)
            panel.DataUpdate(_event, _data);
    }

    /// <summary>
    /// Shows a message; one with the same id is replaced. A duration of 0 gives it the program's
    /// usual message time (6 s). kind and icon say what sort of message it is (info or error).
    /// </summary>
    public void displayMsg(string id, int kind, int icon, float duration, string title, string text)
    {
        messages.RemoveAll(m => m.id == id);
        messages.Add(new Message { id = id, title = title, text = text, endTime = Time.time + (duration > 0f ? duration : 6f) });
        ShowLastMessage();
    }

    public void stopMsg(string id)
    {
        if (messages.RemoveAll(m => m.id == id) > 0)
            ShowLastMessage();
    }

    private void ShowLastMessage()
    {
        messageTitle.gameObject.SetActive(messages.Count > 0);
        messageText.gameObject.SetActive(messages.Count > 0);
        if (messages.Count == 0)
            return;

        Message message = messages[messages.Count - 1];
        messageTitle.text = message.title;
        messageText.text = message.text;
    }
}
