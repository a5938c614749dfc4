/*
 * Gives other code read and write access to the culling mask of the Camera on this object. The
 * Main lookup searches the scene once and caches the result.
 */
using UnityEngine;

public class EditRenderMode: MonoBehaviour
{
    private static EditRenderMode _Main;
    public static EditRenderMode Main
    {
        get {
            if (_Main == null)
            {
                _Main = FindObjectOfType<EditRenderMode>();
            }
            return _Main;
        }
    }

    public void UpdateMask(LayerMask mask)
    {
        GetComponent<Camera>().cullingMask = mask;
    }

    public LayerMask GetCurrentMask()
    {
        return GetComponent<Camera>().cullingMask;
    }
}
