using UnityEngine;
using TMPro;

/// <summary>
/// Full-screen loading overlay; Active mirrors whether its Canvas is shown.
/// </summary>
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
    /// <summary>
    /// lb is the label text, pr the progress text.
    /// </summary>
    public void Show(string lb, string pr)
    {
        Progress.text = pr;
        Label.text = lb;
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
