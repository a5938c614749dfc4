/*
 * Shows TextToDisplay from Start and fades it in: alpha rises linearly over FadeIn seconds (0.25
 * after 0.25 s with FadeIn 1), then stays at 1. A FadeIn of 0 shows the text at once.
 */
using UnityEngine;
using TMPro;

public class OnScreenTextLine : MonoBehaviour
{

    public float Duration = -1f;
    public float FadeIn=0.5f;

    float elapsed = 0f;

    public string TextToDisplay;

    public TextMeshProUGUI text;
    void Start()
    {
        text.text = TextToDisplay;
    }

    // Update is called once per frame
    void Update()
    {

        elapsed +=Time.deltaTime;
        

        if (elapsed < FadeIn)
        {
            text.alpha = elapsed / FadeIn;
        }
        else
        {
            text.alpha = 1f;

        }
    }
}
