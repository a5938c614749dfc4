using UnityEngine;

/// <summary>
/// Holds the template chosen for placement and fills the template list from the database.
/// </summary>
public class SelectionPanel : MonoBehaviour
{
    public static SelectionPanel _Main;
    public static SelectionPanel Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindObjectOfType<SelectionPanel>();
            }
            return _Main;
        }
    }

    public EntityTemplate SelectedTemplate;

    public EntityTemplateList entityList;

    // Start is called before the first frame update
    void Start()
    {
        // The list is filled once at start; call UpdateList after the database changes.
        entityList.SendList(DatabaseCollection.Main.GetEntityTemplates());
    }

    public void UpdateList()
    {
        entityList.SendList(DatabaseCollection.Main.GetEntityTemplates());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
