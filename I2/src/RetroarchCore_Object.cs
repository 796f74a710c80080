/*
 * One row in a list of cores. It shows the core's name and, when the core is not downloaded, a
 * button that asks GameManager to load it. ShowCheckmark, ShowDownload and ShowDownloading switch
 * the button between hidden, a download icon and a downloading sprite.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RetroarchCore_Object : MonoBehaviour
{
    public TMP_Text corename;

    public GameObject buttParent;

    public Button butt;

    public GameObject image_download;

    public GameObject sprite_downloading;

    public void SetUp(string retroarchCoresFolder, string corenameStr, bool downloaded)
    {
        corename.text = corenameStr;
        image_download.SetActive(value: true);
        sprite_downloading.SetActive(value: false);
        butt.gameObject.SetActive(!downloaded);
        // Clearing the listeners first means that calling SetUp again on the same row leaves at
        // most one listener, so a single click never starts two loads.
        butt.onClick.RemoveAllListeners();
        if (!downloaded)
        {
            butt.onClick.AddListener(delegate
            {
                // The name is read from corename.text when the button is clicked, not from
                // corenameStr, so a later change to the label changes which core gets loaded.
                GameManager.instance.LoadRetroarchCore(retroarchCoresFolder, corename.text);
            });
        }
    }

    public void ShowCheckmark()
    {
        butt.gameObject.SetActive(value: false);
    }

    public void ShowDownload()
    {
        butt.gameObject.SetActive(value: true);
        image_download.SetActive(value: true);
        sprite_downloading.SetActive(value: false);
    }

    public void ShowDownloading()
    {
        butt.gameObject.SetActive(value: true);
        image_download.SetActive(value: false);
        sprite_downloading.SetActive(value: true);
    }
}
