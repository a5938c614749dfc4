using UnityEngine;
using UnityEngine.UI;

public class AutoFontScaler : MonoBehaviour
{
    public int MinSize = 12;
    public int MaxSize = 25;
    public Text text;  // attach the text to own script
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scales from MinSize against a 1368-pixel-wide reference, so at 2736 wide size 12 becomes
        // 24; MaxSize is not applied.
        text.fontSize = (int)(MinSize * (Screen.width / 1368.0f));
    }
}
