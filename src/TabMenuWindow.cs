/*
 * Base class for tab pages: its hooks are left empty for subclasses to override, and Update
 * animates the slide. OffsetPar counts down at 10000 units per unscaled second, so the slide still
 * runs when time is paused, and the window moves left by the same amount. When the count
 * overshoots below zero, the window moves back by the overshoot. For example, OffsetPar 30 with a
 * 0.01 s frame moves 100 left, reaches -70 and shifts 70 back, for a net 30.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabMenuWindow : MonoBehaviour
{
    public Image SelectorIm;
    public float OffsetPar;

    
    void Start()
    {
        
    }

    void Update()
    {
        if (OffsetPar > 0)
        {
            OffsetPar -= Time.unscaledDeltaTime*10000;
            GetComponent<RectTransform>().localPosition = GetComponent<RectTransform>().localPosition + Time.unscaledDeltaTime * 10000 * Vector3.left;
            if (OffsetPar < 0)
            {
                GetComponent<RectTransform>().localPosition = GetComponent<RectTransform>().localPosition + OffsetPar * Vector3.left;

            }
        }
        
    }
    /// <summary>
    /// The selector turns grey when the page becomes active and white again in OnClose.
    /// </summary>
    public void Initialize()
    {
        if (SelectorIm!=null)
        {
            SelectorIm.color = Color.gray;
        }
        OnInitialize();
    }
    public virtual void SendInput(Vector2 inp)
    {

    }
    public virtual void OnInitialize()
    {

    }
    public void UpdateWindow()
    {
        OnUpdate();
    }

    public virtual void OnClose()
    {
        // Setting OffsetPar also makes a closed window slide 4000 units left.
        OffsetPar = 4000;
        if(SelectorIm!=null)
        {
            SelectorIm.color = Color.white;
        }
    }
    public virtual void Close()
    {
        OnClose();
    }

    public virtual void OnUpdate()
    {

    }
    public virtual void SendButtonSouth()
    {

    }
    public virtual void SendButtonNorth()
    {

    }
    public virtual void SendButtonEast()
    {

    }
    public virtual void SendButtonWest()
    {

    }
    public virtual void SendScale(Vector2 input)
    {

    }
}
