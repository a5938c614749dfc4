using UnityEngine;

public class IngameIndicatorBar : MonoBehaviour
{
    public UnityEngine.UI.Image bar;
    float scale;
    public float targetscale;

    public void UpdateIndicator(float curr, float max)
    {

       
        // With max at zero or below the old target stays, which avoids dividing by zero.
        if (max>0) targetscale = curr / max;
    }

    public void Test()
    {
        targetscale=0.5f;
    }

    public void InitializeIndicator(float curr, float max, Color col)
    {
        if (max > 0) targetscale = curr / max;
        bar.color = col;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame moves 10% of the way to the target, so the bar eases in at a rate tied to
        // frame rate.
        bar.transform.localScale = new Vector3(Mathf.Lerp(bar.transform.localScale.x, targetscale,0.1f), 1, 1);
    }
}
