/*
 * Shows a modal dialog and lets async callers await which button was pressed and which toggles
 * were left on. Choice first resets the window. It then fills in the title, message, icon, toggles
 * and buttons from a ChoiceSettings, and returns a task backed by a fresh TaskCompletionSource
 * kept in ChoiceSource. A click on a shown button first hides the window, then completes that
 * source with the button number (1 to 3) and the texts of the toggles that are on. A Choice call
 * made before the previous one is answered replaces the shared source.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ModalWindow : MonoBehaviour
{
    /// <summary>
    /// WaitForChoice sets this at the end of each Choice call, and the ChooseButton handlers
    /// complete it. It stays null until the first Choice.
    /// </summary>
    private TaskCompletionSource<System.Tuple<int, List<string>>> choiceSource;

    /// <summary>
    /// This and RaycastBlockVisibility are switched together: Choice turns them on and HideWindow
    /// turns them off.
    /// </summary>
    public CanvasElementVisibility canvasVisibility;

    public CanvasElementVisibility RaycastBlockVisibility;

    public Sprite icon_question;

    public Sprite icon_exclamation;

    public Sprite icon_error;

    public Sprite icon_information;

    public Sprite icon_warning;

    public TMP_Text TMPtitle;

    public TMP_Text TMPtext;

    public Image icon;

    public GameObject toggleGrid;

    public GameObject togglePrefab;

    public Button button1;

    public Button button2;

    public Button button3;

    public TMP_Text button1Text;

    public TMP_Text button2Text;

    public TMP_Text button3Text;

    public TaskCompletionSource<System.Tuple<int, List<string>>> ChoiceSource
    {
        get
        {
            return choiceSource;
        }
        set
        {
            choiceSource = value;
        }
    }

    public async Task<System.Tuple<int, List<string>>> Choice(ChoiceSettings settings)
    {
        canvasVisibility.Visible = true;
        RaycastBlockVisibility.Visible = true;
        SoundManager.instance.playModal();

        icon.gameObject.SetActive(false);
        button1.gameObject.SetActive(false);
        button2.gameObject.SetActive(false);
        button3.gameObject.SetActive(false);
        // Listeners are cleared on every call, so a reused button does not keep the previous
        // dialog's handlers and run them again.
        button1.onClick.RemoveAllListeners();
        button2.onClick.RemoveAllListeners();
        button3.onClick.RemoveAllListeners();

        // Destroy takes effect at the end of the frame, so childCount does not drop while this
        // loop runs.
        for (int i = toggleGrid.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(toggleGrid.transform.GetChild(i).gameObject);
        }

        TMPtitle.text = settings.Title;
        TMPtext.text = settings.Message;

        // Only question and information show an icon. Any other value leaves it hidden, since it
        // was deactivated above.
        switch (settings.Icon)
        {
            case MessageIcon.question:
                {
                    icon.sprite = icon_question;
                    icon.gameObject.SetActive(true);
                    break;
                }
            case MessageIcon.information:
                {
                    icon.sprite = icon_information;
                    icon.gameObject.SetActive(true);
                    break;
                }
            case MessageIcon.none:
                break;
        }

        if (settings.Toggles != null)
        {
            // Every toggle starts on, so a dialog whose toggles are left untouched returns all the
            // toggle texts.
            for (int j = 0; j < settings.Toggles.Length; j++)
            {
                GameObject toggleObject = Instantiate(togglePrefab);
                toggleObject.GetComponent<Toggle>().isOn = true;
                toggleObject.GetComponentInChildren<TMP_Text>().text = settings.Toggles[j];
                // Passing false keeps the prefab's local layout rather than its world position, so
                // the grid places the toggle.
                toggleObject.transform.SetParent(toggleGrid.transform, false);
            }
        }
        // HideWindow is added before ChooseButton1, so the window is already hidden when the
        // result is set.
        button1.onClick.AddListener(new UnityAction(HideWindow));
        button1.onClick.AddListener(new UnityAction(ChooseButton1));
        // Button1 is always shown and read without a null check, so settings.Button1 must be
        // provided.
        button1Text.text = settings.Button1.Label;
        button1.gameObject.SetActive(true);
        if (settings.Button2 != null)
        {
            button2.onClick.AddListener(new UnityAction(HideWindow));
            button2.onClick.AddListener(new UnityAction(ChooseButton2));
            button2Text.text = settings.Button2.Label;
            button2.gameObject.SetActive(true);
        }
        if (settings.Button3 != null)
        {
            button3.onClick.AddListener(new UnityAction(HideWindow));
            button3.onClick.AddListener(new UnityAction(ChooseButton3));
            button3Text.text = settings.Button3.Label;
            button3.gameObject.SetActive(true);
        }
        // The task completes only when a shown button is clicked, and nothing here cancels it or
        // times it out.
        return await WaitForChoice();
    }

    /// <summary>
    /// Reads toggle state back from the grid's children and collects the label text of each toggle
    /// that is on, in child order.
    /// </summary>
    private List<string> GetSelectedToggles()
    {
        List<string> list = new List<string>();
        for (int i = 0; i < toggleGrid.transform.childCount; i++)
        {
            if (toggleGrid.transform.GetChild(i).GetComponent<Toggle>().isOn)
            {
                list.Add(toggleGrid.transform.GetChild(i).GetComponentInChildren<TMP_Text>().text);
            }
        }
        return list;
    }

    private Task<System.Tuple<int, List<string>>> WaitForChoice()
    {
        // Each dialog gets a fresh source, which replaces any earlier one.
        ChoiceSource = new TaskCompletionSource<System.Tuple<int, List<string>>>();
        return ChoiceSource.Task;
    }

    private void HideWindow()
    {
        canvasVisibility.Visible = false;
        RaycastBlockVisibility.Visible = false;
    }

    /// <summary>
    /// The null check covers clicks before any Choice call. TrySetResult ignores later clicks once
    /// a result is set, so only the first pressed button counts.
    /// </summary>
    private void ChooseButton1()
    {
        if (ChoiceSource != null)
        {
            ChoiceSource.TrySetResult(new System.Tuple<int, List<string>>(1, GetSelectedToggles()));
        }
    }

    private void ChooseButton2()
    {
        if (ChoiceSource != null)
        {
            ChoiceSource.TrySetResult(new System.Tuple<int, List<string>>(2, GetSelectedToggles()));
        }
    }

    private void ChooseButton3()
    {
        if (ChoiceSource != null)
        {
            ChoiceSource.TrySetResult(new System.Tuple<int, List<string>>(3, GetSelectedToggles()));
        }
    }
}
