/*
 * Lets the user choose between the streaming assets folder and a custom data folder, and keeps
 * that choice in PlayerPrefs. The key CustomData holds 1 or 0 for the toggle, and CustomDataPath
 * holds the folder. Start restores both, OnClick opens a SimpleFileBrowser folder picker and
 * stores the picked folder, and OnToggleChanged sets Core.CustomDataFiles and the label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleFileBrowser;
public class CustomPathSelector : MonoBehaviour
{
    public Text pathLabel;
    public Toggle Toggler;
    // Start is called before the first frame update
    void Start()
    {
        // When no saved toggle value exists, the toggle keeps its scene value.
        if (PlayerPrefs.HasKey("CustomData"))
        {
            if (PlayerPrefs.GetInt("CustomData") == 1)
            {
                Toggler.isOn = true;
            }
            else
            {
                Toggler.isOn = false;
            }
        }
        if (PlayerPrefs.HasKey("CustomDataPath"))
        {
            Core.CustomDataPath = PlayerPrefs.GetString("CustomDataPath");
        }
        else
        {
            // The first run stores the streaming assets path as the default.
            PlayerPrefs.SetString("CustomDataPath",Application.streamingAssetsPath);
            Core.CustomDataPath = Application.streamingAssetsPath;
        }
        // The label always shows the folder that is in effect: the default folder when the toggle
        // is off.
        if (!Toggler.isOn)
        {
            pathLabel.text = Application.streamingAssetsPath;
        }else
        {
            pathLabel.text=Core.CustomDataPath;
        }

    }
    public void OnClick()
    {

        StartCoroutine(ShowLoadDialogCoroutine());
    }
    IEnumerator ShowLoadDialogCoroutine()
    {
        yield return FileBrowser.WaitForLoadDialog(FileBrowser.PickMode.Folders, true, null, null, "Load Files and Folders", "Load");
        if(FileBrowser.Success)
        {
            for(int i = 0; i < FileBrowser.Result.Length; i++)
            {
                // Only the first picked folder is used, even when several are returned.
                Core.CustomDataPath=FileBrowser.Result[0];
            }
            Toggler.isOn = true;
            pathLabel.text=Core.CustomDataPath;
            PlayerPrefs.SetString("CustomDataPath", Core.CustomDataPath);
        }
        else
        {
            // A cancelled dialog turns the toggle off and shows the default folder; the saved
            // CustomDataPath stays as it was.
            Toggler.isOn = false;
            pathLabel.text = Application.streamingAssetsPath;
        }
    }

    /// <summary>
    /// This is the only method in this class that sets Core.CustomDataFiles.
    /// </summary>
    public void OnToggleChanged()
    {
        if (!Toggler.isOn)
        {
            pathLabel.text = Application.streamingAssetsPath;
            PlayerPrefs.SetInt("CustomData", 0);
            Core.CustomDataFiles = false;
        }
        else
        {
            pathLabel.text = Core.CustomDataPath;
            PlayerPrefs.SetInt("CustomData", 1);
            Core.CustomDataFiles = true;
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
