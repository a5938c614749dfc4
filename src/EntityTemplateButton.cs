using SimpleFileBrowser;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One button in the template list; reports its index when clicked.
/// </summary>
public class EntityTemplateButton : MonoBehaviour
{
    public EntityTemplate Choice;
    public int AssociatedIndex;
    
    public void OnChoiceMade()
    {
        GetComponentInParent<EntityTemplateList>().SelectionMade(AssociatedIndex);
    }
    public void Initialize(int i)
    {
        // Choice must be set before Initialize is called.
        GetComponentInChildren<Text>().text = Choice.ToString();
        AssociatedIndex = i;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
