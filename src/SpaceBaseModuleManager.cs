/*
 * Creates a SpaceBaseModuleLabel marker under this transform for a module; each label then follows
 * its module on screen and shows the module's name.
 */
using UnityEngine;

public class SpaceBaseModuleManager : MonoBehaviour
{

    public GameObject MarkerPrefab;

    static SpaceBaseModuleManager _Main;
    public static SpaceBaseModuleManager Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindAnyObjectByType<SpaceBaseModuleManager>();
            }

            return _Main;
        }
    }

    public void AddMarker(SpaceBaseModule target)
    {
        GameObject go = Instantiate(MarkerPrefab);
        // Passing false keeps the prefab's local layout under this transform.
        go.transform.SetParent(transform, false);
        go.GetComponent<SpaceBaseModuleLabel>().Target = target;
    }
}
