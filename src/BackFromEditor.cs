using UnityEngine;
using UnityEngine.SceneManagement;

public class BackFromEditor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void BackToMenu()
    {
        // Loads the scene by name, so the scene must be named exactly "MainMenu" in the build
        // settings.
        SceneManager.LoadScene("MainMenu");
    }
}
