/*
 * Scene-wide holder for on-screen text lines. The instance is found in the scene on first access.
 * ShowText spawns a TextPrefab line under this object and records it, and ClearText destroys every
 * recorded line and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnScreenText : MonoBehaviour
{
    static OnScreenText _instance;
    public static OnScreenText instance
    {
        get
        {
            if(_instance==null)
                _instance = FindAnyObjectByType<OnScreenText>();
            return _instance;
        }
    }

    public List<OnScreenTextLine> lines = new List<OnScreenTextLine>();

    public GameObject TextPrefab;

    public void ShowTextTest(string text)
    {
        ShowText(text);
    }

    public void ShowText(string text, float offsetY = 0f, float FadeIn = 1f)
    {
        OnScreenTextLine line = Instantiate(TextPrefab).GetComponent<OnScreenTextLine>();
        line.transform.SetParent(transform, false);
        // Lines start 240 units above this object's origin and move down by offsetY; an offsetY of
        // 40 places a line at y 200.
        line.GetComponent<RectTransform>().localPosition = new Vector3(0f,240f,0f)+offsetY*Vector3.down;
        line.TextToDisplay = text;
        line.FadeIn = FadeIn;
        lines.Add(line);

    }

    public void ClearText()
    {
        foreach (OnScreenTextLine line in lines) {
            Destroy(line.gameObject);
        }

        lines.Clear();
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
