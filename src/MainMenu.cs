using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public Canvas Slots;
    public Canvas Settings;

    public void GoToEditor()
    {
        SceneManager.LoadScene("Editor");
    }

    /// <summary>
    /// Shows the target canvas and hides this menu, so only one of them is active at a time.
    /// </summary>
    public void GoToSlots()
    {
        Slots.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void GoToSettings()
    {
        Settings.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    public void Exit()
    {
        Application.Quit();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
