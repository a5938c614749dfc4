/*
 * Fades the alpha of one image toward a target over a set time. ChangeState takes the current
 * alpha as the start and resets the timer. Each frame, Update interpolates linearly until the
 * timer reaches FadeTime, then holds the alpha exactly at the target.
 */
using UnityEngine;
using UnityEngine.UI;

public class BlackScreen : MonoBehaviour
{
    public float TargetAlpha;
    public float FadeTime = 1f;
    public Image image;
    public float BaseAlpha;
    public float temp;

    private static BlackScreen _instance;
    /// <summary>
    /// Finds a scene instance on first access and caches it; returns null if there is none.
    /// </summary>
    public static BlackScreen instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindAnyObjectByType<BlackScreen>();
            }

            return _instance;
        }
    }

    public void ChangeState(float alpha, float time)
    {
        // Resetting temp restarts the fade. For example, fading from alpha 0 to 1 over 2 seconds
        // gives alpha 0.25 after 0.5 seconds.
        temp = 0f;
        BaseAlpha = image.color.a;
        TargetAlpha = alpha;
        FadeTime = time;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // When FadeTime is zero or less, this branch is skipped and the target alpha applies at
        // once, so the division is never reached.
        if (temp < FadeTime)
        {
            image.color = new Color(image.color.r, image.color.g, image.color.b,
                BaseAlpha + (TargetAlpha - BaseAlpha) * temp / FadeTime);
            temp = temp + Time.deltaTime;
            return;
        }
        image.color = new Color(image.color.r, image.color.g, image.color.b, TargetAlpha);
    }
}
