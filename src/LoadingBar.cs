/*
 * A full-screen loading indicator, found lazily through Main. Show sets both texts and then
 * enables the Canvas. Hide disables the Canvas. Active mirrors whether it is currently shown.
 */
using UnityEngine;
using TMPro;

public class LoadingBar : MonoBehaviour
{
    static LoadingBar _Main;
    public static LoadingBar Main { get {
            if (_Main == null)
            {
                _Main = GameObject.FindAnyObjectByType<LoadingBar>();
            }
            return _Main; } }

    public bool Active;
    public TextMeshProUGUI Progress;
    public TextMeshProUGUI Label;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void Show(string label, string progress)
    {
        Progress.text = progress;
        Label.text = label;
        // Visibility is controlled through the Canvas component, so the GameObject stays active
        // while it is hidden.
        GetComponent<Canvas>().enabled = true;
        Active = true;
    }
    public void Hide()
    {
        GetComponent<Canvas>().enabled = false;
        Active = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
