/*
 * Builds a controller rebinding panel on top of Rewired's InputMapper. BuildFields creates one row
 * per action in category 0 (two for axis actions, one per direction), each made of a label, a
 * binding button and a lock toggle. RefreshFields fills the button captions from the selected
 * controller's default map. Clicking a button starts a listening session, and the mapped, stopped
 * and conflict events refresh the rows and re-enable that button. Lock toggles read and write
 * preference flags chosen by action name, and closing the panel saves Rewired's user data before
 * tweening it out.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rewired;
using Rewired.Components;
using Rewired.Data;
using Rewired.ControllerExtensions;
using Rewired.Integration.UnityUI;
using Rewired.Utils;
using Rewired.UI.ControlMapper;
using Rewired.Interfaces;
using DG.Tweening;
using Rewired.UI;

public class PanelSettings_Window_Controllers : PanelSettings {

    /// <summary>
    /// One mapper is reused for every session. OnEnable sets its options and listeners each time,
    /// and OnDisable removes them, so handlers do not pile up across enable cycles.
    /// </summary>
    private InputMapper inputMapper = new InputMapper();

    /// <summary>
    /// Holds one entry per binding button, in the order the buttons were added under
    /// fieldGroupTransform. Click handlers use this list index to find their row.
    /// </summary>
    private List<ActionRowEntry> fieldEntries = new List<ActionRowEntry>();
    /// <summary>
    /// Links a binding button and its child caption to an action and one side of it. Button actions
    /// always use AxisRange.Positive.
    /// </summary>
    private class ActionRowEntry {
        public InputAction Action;
        public AxisRange AxisRange;
        public Button Button;
        public Text Label;
    }

    public GameObject buttonPrefab;
    public GameObject textPrefab;
    public GameObject iconPrefab;

    public RectTransform fieldGroupTransform;
    public RectTransform actionGroupTransform;
    public RectTransform iconGroupTransform;

    public Text controllerNameUIText;
    public Text statusUIText;

    public Button Button_RestoreDefault;  // must be linked in editor

    /// <summary>
    /// Resolves to the selected controller's map in the "Default" category and layout. It is null
    /// when no controller matches the selected type and id.
    /// </summary>
    private ControllerMap CurrentControllerMap {
        get {
            if (CurrentController == null) return null;
            return GameInput.controllers.maps.GetMap(CurrentController.type, CurrentController.id, DEFAULT_MAPPING_CATEGORY, DEFAULT_LAYOUT);
        }
    }
    /// <summary>
    /// Looked up again on every access from selectedControllerType and selectedControllerId, so it
    /// becomes null as soon as that controller is gone.
    /// </summary>
    private Rewired.Controller CurrentController { get { return GameInput.controllers.GetController(selectedControllerType, selectedControllerId); } }

    /// <summary>
    /// The button whose binding is being captured. It stays disabled while listening and is
    /// re-enabled by SelectButtonRoutine.
    /// </summary>
    private Button selectedButton;

    private InputMapper.ConflictFoundEventData conflictData;

    private const string DEFAULT_MAPPING_CATEGORY = "Default";
    private const string DEFAULT_LAYOUT = "Default";

    /// <summary>
    /// These start at the enum's zero value and id 0 until SetSelectedController changes them.
    /// </summary>
    ControllerType selectedControllerType;
    int selectedControllerId;

    /// <summary>
    /// Returns early when Rewired is not ready, which leaves no listeners attached and no rows
    /// built. The base OnEnable is deferred to InitializeRoutine.
    /// </summary>
    protected override void OnEnable() {
        if (!ReInput.isReady) {
            Debug.Log("ReInput not ready");
            return;
        }

        // The 5-second timeout matches the 5-second listening message in OnFieldClicked. Mouse X/Y
        // motion is ignored so moving the mouse cannot become a binding. A modifier key held for 1
        // second can be bound on its own.
        inputMapper.options.timeout = 5f;
        inputMapper.options.ignoreMouseXAxis = true;
        inputMapper.options.ignoreMouseYAxis = true;
        inputMapper.options.allowKeyboardModifierKeyAsPrimary = true;
        inputMapper.options.holdDurationToMapKeyboardModifierKeyAsPrimary = 1f;

        // Both connect and disconnect are routed to one handler, which selects the controller
        // named in the event arguments.
        ReInput.ControllerConnectedEvent += OnControllerConnectedEvent;
        ReInput.ControllerDisconnectedEvent += OnControllerConnectedEvent;

        inputMapper.InputMappedEvent += InputMapper_InputMappedEvent;
        inputMapper.StoppedEvent += InputMapper_StoppedEvent;
        inputMapper.ConflictFoundEvent += InputMapper_ConflictFoundEvent;

        // Rows are built first, so they already exist when base.OnEnable runs after timeToFocus.
        BuildFields();
        StartCoroutine(InitializeRoutine());
    }

    /// <summary>
    /// Overridden with an empty body, so the base Start does not run for this panel.
    /// </summary>
    protected override void Start() {
        
    }

    private IEnumerator InitializeRoutine() {
        yield return StartCoroutine(timeToFocus());
        base.OnEnable();
    }

    /// <summary>
    /// Stops any active capture before detaching listeners, so no session outlives the panel.
    /// </summary>
    private void OnDisable() {
        inputMapper.Stop();
        inputMapper.RemoveAllEventListeners();

        ReInput.ControllerConnectedEvent -= OnControllerConnectedEvent;
        ReInput.ControllerDisconnectedEvent -= OnControllerConnectedEvent;
    }


    protected override void Awake() {
        base.Awake();
    }


    private void RefreshFields() {
        if (CurrentController == null) {
            ClearFields();
            return;
        }

        controllerNameUIText.text = CurrentController.name.ToUpper();

        for (int i = 0; i < fieldEntries.Count; i++) {
            ActionRowEntry entry = fieldEntries[i];
            ActionElementMap customDescription = null;
            int actionElementMapID = -1;

            // The first element map shown for this row's axis range wins. If none is found, the ID
            // stays -1 and the caption stays empty.
            foreach (ActionElementMap actionElementMap in CurrentControllerMap.ElementMapsWithAction(entry.Action.id)) {
                if (actionElementMap.ShowInField(entry.AxisRange)) {
                    customDescription = actionElementMap;
                    actionElementMapID = actionElementMap.id;
                    break;
                }
            }

            entry.Label.text = customDescription != null ? customDescription.elementIdentifierName.ToUpper() : string.Empty;

            // A per-iteration copy, so each lambda captures its own row index rather than the
            // final value of i.
            int index = i;

            // Old listeners are cleared because this method runs after every mapping and
            // controller change.
            entry.Button.onClick.RemoveAllListeners();
            entry.Button.onClick.AddListener(() => OnFieldClicked(index, actionElementMapID));
        }

        // Navigation is a struct, so a copy is edited and then assigned back. Pressing down from
        // the restore button goes to the first interactable binding button.
        Navigation navigation = Button_RestoreDefault.navigation;
        for (int i = 0; i < fieldEntries.Count; i++)
        {
            if (fieldEntries[i].Button.interactable)
            {
                navigation.selectOnDown = fieldEntries[i].Button;
                break;
            }
        }
        Button_RestoreDefault.navigation = navigation;
    }


    private void ClearFields() {
        // Only joysticks get a "none attached" message. Every other controller type shows a blank
        // name.
        if (selectedControllerType == ControllerType.Joystick) controllerNameUIText.text = "No joysticks attached";
        else controllerNameUIText.text = string.Empty;

        for (int i = 0; i < fieldEntries.Count; i++)
            fieldEntries[i].Label.text = string.Empty;
    }


    /// <summary>
    /// Starts a fresh entry list and destroys the old children of all three groups. Destroy takes
    /// effect at the end of the frame.
    /// </summary>
    private void BuildFields() {
        fieldEntries = new List<ActionRowEntry>();

        foreach (UnityEngine.Transform transform in actionGroupTransform) GameObject.Destroy(transform.gameObject);
        foreach (UnityEngine.Transform transform in fieldGroupTransform) GameObject.Destroy(transform.gameObject);
        foreach (UnityEngine.Transform transform in iconGroupTransform) GameObject.Destroy(transform.gameObject);

        // Axis actions get two rows and button actions get one; other action types get none. For
        // example, an axis "Move" with no positive or negative names yields rows "Move +" and
        // "Move -".
        foreach (InputAction action in ReInput.mapping.ActionsInCategory(0, true)) {
            if (action.type == InputActionType.Axis) {
                OnInputGridFieldCreated(action, AxisRange.Positive, string.IsNullOrEmpty(action.positiveDescriptiveName) ? action.descriptiveName + " +" : action.positiveDescriptiveName);
                OnInputGridFieldCreated(action, AxisRange.Negative, string.IsNullOrEmpty(action.negativeDescriptiveName) ? action.descriptiveName + " -" : action.negativeDescriptiveName);
            } else if (action.type == InputActionType.Button) {
                OnInputGridFieldCreated(action, AxisRange.Positive, action.descriptiveName);
            }
        }

        RefreshFields();
    }

    /// <summary>
    /// Adds the label, button and icon to their three groups as last siblings, so row i lines up
    /// across the groups and with fieldEntries[i].
    /// </summary>
    private void OnInputGridFieldCreated(InputAction action, AxisRange axisRange, string name) {
        GameObject fieldLabel = Instantiate(textPrefab);
        fieldLabel.transform.SetParent(actionGroupTransform, false);
        fieldLabel.transform.SetAsLastSibling();
        string localizedName = LocalizationHelper.GetTranslation(name);
        // Falls back to the untranslated name when no translation is returned.
        fieldLabel.GetComponent<Text>().text = localizedName != null ? localizedName.ToUpper() : name.ToUpper();

        GameObject fieldButton = Instantiate(buttonPrefab);
        fieldButton.transform.SetParent(fieldGroupTransform, false);
        fieldButton.transform.SetAsLastSibling();
        fieldEntries.Add(new ActionRowEntry() { Action = action, AxisRange = axisRange, Button = fieldButton.GetComponent<Button>(), Label = fieldButton.GetComponentInChildren<Text>() });

        GameObject fieldIcon = Instantiate(iconPrefab);
        fieldIcon.transform.SetParent(iconGroupTransform, false);
        fieldIcon.transform.SetAsLastSibling();

        // The toggle is hidden for actions without "[Lockable]" in their name, but it is still
        // loaded and wired below.
        if (!action.name.Contains("[Lockable]")) fieldIcon.transform.GetChild(0).gameObject.SetActive(false);

        // The stored value is applied before the listener is attached, so this initial load does
        // not call SetActionLock.
        LoadActionLock(action.name, fieldIcon.transform.GetChild(0).gameObject.GetComponent<Toggle>());
        
        fieldIcon.transform.GetChild(0).gameObject.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();

        // Copied into a local so the lambda keeps this action's name.
        string name_ = action.name;
        fieldIcon.transform.GetChild(0).gameObject.GetComponent<Toggle>().onValueChanged.AddListener((value) => SetActionLock(name_, value));
    }

    private void SetSelectedController(ControllerType controllerType, int id)
    {
        bool changed = false;

        // A change of type stores both the type and the id; otherwise the id is stored when it
        // differs from the current one.
        if (controllerType != selectedControllerType)
        {
            selectedControllerType = controllerType;
            selectedControllerId = id;
            changed = true;
        }
        else if (id != selectedControllerId)
        {
            selectedControllerId = id;
            changed = true;
        }

        // Stops any capture still tied to the previous controller's map before the rows are
        // refreshed.
        if (changed)
        {
            inputMapper.Stop();
            RefreshFields();
        }
    }

    /// <summary>
    /// Names not listed here leave the toggle unchanged.
    /// </summary>
    private void LoadActionLock(string name, Toggle toggle) {
        switch (name) {
            case "Systems[Lockable]":  UiValueSetter.SetValue(toggle, PreferencesManager.instance.mgPrefs.actionLock_Systems); break;
            case "Controllers[Lockable]": UiValueSetter.SetValue(toggle, PreferencesManager.instance.mgPrefs.actionLock_Controllers); break;
            case "Search[Lockable]":  UiValueSetter.SetValue(toggle, PreferencesManager.instance.mgPrefs.actionLock_Search); break;
            case "Preferences[Lockable]":  UiValueSetter.SetValue(toggle, PreferencesManager.instance.mgPrefs.actionLock_Preferences); break;
            case "Theme[Lockable]": UiValueSetter.SetValue(toggle, PreferencesManager.instance.mgPrefs.actionLock_Theme); break;
            case "Favorite[Lockable]": UiValueSetter.SetValue(toggle, PreferencesManager.instance.mgPrefs.actionLock_Favorite); break;
            case "Tagged[Lockable]":  UiValueSetter.SetValue(toggle, PreferencesManager.instance.mgPrefs.actionLock_Tagged); break;
            case "NextSystem[Lockable]":  UiValueSetter.SetValue(toggle, PreferencesManager.instance.mgPrefs.actionLock_NextSystem); break;
            case "PrevSystem[Lockable]":  UiValueSetter.SetValue(toggle, PreferencesManager.instance.mgPrefs.actionLock_PrevSystem); break;

            case "Menu[Lockable]":  UiValueSetter.SetValue(toggle, PreferencesManager.instance.mgPrefs.actionLock_Menu); break;
            case "SwitchFav[Lockable]":  UiValueSetter.SetValue(toggle, PreferencesManager.instance.mgPrefs.actionLock_SwitchFav); break;
        }
    }

    /// <summary>
    /// Expects "type|id". For example, "2|1" gives ControllerType value 2 and id 1. A part that is
    /// missing or fails to parse becomes 0; Split always returns at least one element, so parts[0]
    /// exists.
    /// </summary>
    public void OnControllerSelected(string controllerInfo) {
        string[] parts = controllerInfo.Split('|');
        int typeValue = 0;
        int.TryParse(parts[0], out typeValue);
        ControllerType newType = (ControllerType)typeValue;

        int newId = 0;
        if (parts.Length > 1) int.TryParse(parts[1], out newId);

        SetSelectedController(newType, newId);
    }

    /// <summary>
    /// Reloads the default map for the selected controller, replacing its current bindings, then
    /// refreshes the captions.
    /// </summary>
    public void OnRestoreDefault() {
        GameInput.controllers.maps.LoadMap(selectedControllerType, selectedControllerId, DEFAULT_MAPPING_CATEGORY, DEFAULT_LAYOUT);
        RefreshFields();
    }

    /// <summary>
    /// Names not listed here are ignored, so no preference changes.
    /// </summary>
    private void SetActionLock(string name, bool value) {
        switch (name) {
            case "Systems[Lockable]":  PreferencesManager.instance.mgPrefs.actionLock_Systems = value; break;
            case "Controllers[Lockable]": PreferencesManager.instance.mgPrefs.actionLock_Controllers = value; break;
            case "Search[Lockable]":  PreferencesManager.instance.mgPrefs.actionLock_Search = value; break;
            case "Preferences[Lockable]":  PreferencesManager.instance.mgPrefs.actionLock_Preferences = value; break;
            case "Theme[Lockable]": PreferencesManager.instance.mgPrefs.actionLock_Theme = value; break;
            case "Favorite[Lockable]": PreferencesManager.instance.mgPrefs.actionLock_Favorite = value; break;
            case "Tagged[Lockable]":  PreferencesManager.instance.mgPrefs.actionLock_Tagged = value; break;
            case "NextSystem[Lockable]":  PreferencesManager.instance.mgPrefs.actionLock_NextSystem = value; break;
            case "PrevSystem[Lockable]":  PreferencesManager.instance.mgPrefs.actionLock_PrevSystem = value; break;

            case "Menu[Lockable]":  PreferencesManager.instance.mgPrefs.actionLock_Menu = value; break;
            case "SwitchFav[Lockable]":  PreferencesManager.instance.mgPrefs.actionLock_SwitchFav = value; break;
        }
    }

    /// <summary>
    /// Returns if the row index is out of range or no controller is selected. When the row had no
    /// binding, actionElementMapID is -1.
    /// </summary>
    private void OnFieldClicked(int index, int actionElementMapID) {
        if (index < 0 || index >= fieldEntries.Count) return;
        if (CurrentController == null) return;

        InputMapper.Context context = new InputMapper.Context();
        context.actionId = fieldEntries[index].Action.id;
        context.controllerMap = CurrentControllerMap;
        context.actionRange = fieldEntries[index].AxisRange;
        context.actionElementMapToReplace = CurrentControllerMap.GetElementMap(actionElementMapID);

        inputMapper.Start(context);
        selectedButton = fieldEntries[index].Button;
        // Disabled while listening so the same row cannot start a second session.
        // SelectButtonRoutine re-enables it.
        selectedButton.interactable = false;

        PanelManager.instance.displayMsg("WaitingKeyInput", 0, 4, 5f, StringResources.Listening, StringResources.WaitingKeyInput);  
    }

    private void OnControllerConnectedEvent(ControllerStatusChangedEventArgs args) {
        SetSelectedController(args.controllerType, args.controllerId);
    }

    /// <summary>
    /// Refreshes the captions so the new binding shows, then returns focus to the button.
    /// </summary>
    private void InputMapper_InputMappedEvent(InputMapper.InputMappedEventData data) {
        RefreshFields();
        StartCoroutine(SelectButtonRoutine());
    }

    private void InputMapper_StoppedEvent(InputMapper.StoppedEventData data) {
        PanelManager.instance.stopMsg("WaitingKeyInput");
        StartCoroutine(SelectButtonRoutine());
    }

    /// <summary>
    /// After 0.1 seconds of real delay, re-enables the last clicked button and selects it for
    /// keyboard and gamepad navigation.
    /// </summary>
    private IEnumerator SelectButtonRoutine() {
        yield return new WaitForSeconds(0.1f);
        selectedButton.interactable = true;
        selectedButton.Select();
    }

    /// <summary>
    /// Conflicts are answered at once and never shown as a choice. Protected assignments are
    /// cancelled with a message; any other conflict is replaced.
    /// </summary>
    private void InputMapper_ConflictFoundEvent(InputMapper.ConflictFoundEventData data) {
        conflictData = data;

        PanelManager.instance.stopMsg("WaitingKeyInput");

        if (data.isProtected) {
            PanelManager.instance.displayMsg("KeyConflict", 1, 2, 5f, LocalizationHelper.GetTranslation("ConflictingAssignment"), LocalizationHelper.GetTranslation("KeyReserved"));
            conflictData.responseCallback(InputMapper.ConflictResponse.Cancel);
        } else conflictData.responseCallback(InputMapper.ConflictResponse.Replace);
    }

    public override void openPanel() {
        base.openPanel();
        // Finishes any running close tween before the panel is activated and its open tween
        // starts, so the two tweens do not overlap.
        DG.Tweening.DOTween.Complete("panelout");

        gameObject.SetActive(true);
        gameObject.transform.DOMoveX(25f, 0.3f).SetId("panelin").SetEase(Ease.OutQuart);
    }

    public override void closePanel() {
        // Saves the bindings before the close tween. HidePanel then deactivates the object when
        // the tween ends, which runs OnDisable.
        ReInput.userDataStore.Save();
        base.closePanel();
        DG.Tweening.DOTween.Complete("panelin");
        gameObject.transform.DOMoveX(PanelOffset.x * -1, 0.3f).SetId("panelout").SetEase(Ease.InQuart).OnComplete(() => HidePanel());
    }

    private void HidePanel() {
        gameObject.SetActive(false);
    }
}
