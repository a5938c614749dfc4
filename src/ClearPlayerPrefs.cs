using UnityEngine;

public class ClearPlayerPrefs : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ClearP()
    {
        // Wipes every stored preference, not just this game's settings.
        PlayerPrefs.DeleteAll();
    }
}
