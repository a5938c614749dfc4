using TMPro;
using UnityEngine;

/// <summary>
/// Screen label that follows a base module and shows its name each frame.
/// </summary>
public class SpaceBaseModuleLabel : MonoBehaviour
{
    public SpaceBaseModule Target;
    public TextMeshProUGUI text;

   
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(Target != null)
        {
            // Projects the module's world position through the main camera to screen space, so a
            // camera tagged MainCamera must exist.
            transform.position = Camera.main.WorldToScreenPoint(Target.transform.position);
            text.text = Target.Name;
        }
    }
}
