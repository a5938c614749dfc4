/*
 * Fills a resolution dropdown and a fullscreen toggle from the current screen and applies the
 * user's choices. UpdateOptions lists the configured windowResolutions only when not in exclusive
 * fullscreen. It then adds each supported resolution at least 1366 wide that is not yet listed,
 * and selects the entry matching the current size. Updating is raised while the code itself sets
 * the dropdown or toggle, and ChangeResolution and SwitchFullscreen return at once while it is
 * raised.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ResolutionChanger : MonoBehaviour
{
    [SerializeField]
    public List<Vector2Int> windowResolutions;

    public Dropdown drop;
    public Toggle Fullscreen;
    public bool Updating = false;

    // Start is called before the first frame update
    void Start()
    {
        UpdateOptions();
    }

    public void ChangeResolution()
    {
        if (Updating)
        {
            return;
        }

        int prev = drop.value;
        // Option texts have the form width x height, so "1920x1080" splits into 1920 and 1080; the
        // current fullscreen mode is kept.
        string[] resolution = drop.options[drop.value].text.Split('x');


        Screen.SetResolution(int.Parse(resolution[0]), int.Parse(resolution[1]), Screen.fullScreenMode);
        // The rebuilt list may differ, so the earlier index is put back under Updating.
        UpdateOptions();
        Updating = true;
        drop.value = prev;
        Updating = false;
    }

    public void SwitchFullscreen()
    {
        bool isFullscreen = false;
        if (Updating)
        {
            return;
        }
        if (Fullscreen.isOn)
        {
            Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
            Screen.fullScreen = true;
            isFullscreen = true;
        }
        else
        {
            Screen.fullScreenMode = FullScreenMode.Windowed;
            Screen.fullScreen = false;
        }

        UpdateOptions();

        Updating = true;
        // Sets the toggle to the mode just applied, under Updating, because UpdateOptions has
        // already set it.
        Fullscreen.isOn = isFullscreen;
        Updating = false;
    }

    private void UpdateOptions()
    {
        Updating = true;
        drop.ClearOptions();
        Fullscreen.isOn = Screen.fullScreenMode == FullScreenMode.ExclusiveFullScreen;
        Resolution[] resolutions = Screen.resolutions;
        List<string> names = new List<string>();
        // Stays 0 when no entry matches the current screen size.
        int selectedIndex = 0;
        int optionIndex = 0;
        if (Screen.fullScreenMode != FullScreenMode.ExclusiveFullScreen)
        {

            foreach (Vector2Int vec in windowResolutions)
            {
                names.Add(vec.x + "x" + vec.y);

                // optionIndex counts every added option, so the indices stay aligned with names
                // across both loops.
                if (vec.x == Screen.width && vec.y == Screen.height)
                {
                    selectedIndex = optionIndex;
                }
                optionIndex++;
            }
        }
        foreach (Resolution res in resolutions)
        {
            if(res.width >= 1366)
            {
                // Duplicates are found by their formatted text, so a size offered at several
                // refresh rates is listed once.
                if (!(names.Contains(res.width + "x" + res.height)))
                {
                    names.Add(res.width + "x" + res.height);

                    if (res.width == Screen.width && res.height == Screen.height)
                    {
                        selectedIndex = optionIndex;

                    }


                    optionIndex++;
                }
            }
            
        }


        drop.AddOptions(names);

        drop.value = selectedIndex;

        Updating = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
