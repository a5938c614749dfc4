/*
 * Each frame sets Inflation to 1 + ln(1 + GTime/100): 1 at time 0, about 1.69 at 100.
 */
using UnityEngine;

public class Economics : MonoBehaviour
{
    private static Economics _main;
    public static Economics Main { get { if (_main == null) { _main = FindObjectOfType<Economics>(); } return _main; } }
    
    public float Inflation = 1f;

    private void Update()
    {
        Inflation = 1 + Mathf.Log(1 + GlobalTime.Main.GTime / 100);
    }
}
