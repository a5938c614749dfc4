using Unity.Mathematics;
using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Empty component; the static _Main field is never assigned here.
/// </summary>
public class PirateMap : MonoBehaviour
{
    protected static PirateMap _Main;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
