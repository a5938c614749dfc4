/*
 * Offers only a scene instance through Main, found on first use and cached.
 */
using UnityEngine;

public class TextFormatter : MonoBehaviour
{
    static TextFormatter _Main;
    public static TextFormatter Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindObjectOfType<TextFormatter>();
            }

            return _Main;

        }
    }
}
