using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Opens one editor at a time by closing every existing BaseEditor first.
/// </summary>
public class EditorManager : MonoBehaviour
{
    public List<GameObject> PrefabsEditor;

    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void OpenEditor (int i)
    {
        List<BaseEditor> editors = FindObjectsOfType<BaseEditor >().ToList();
        if (editors.Count > 0)
        {
            foreach (BaseEditor edit in editors)
            {
                edit.Close();
            }
        }
        // i must be a valid index in PrefabsEditor.
        Instantiate(PrefabsEditor[i]);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
