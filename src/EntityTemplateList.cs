/*
 * Shows one button per EntityTemplate and tracks which one is selected, writing the choice to
 * SelectionPanel.Main.SelectedTemplate. SendList replaces every button, stacking the new ones
 * OffsetDown apart, and selects the first. SelectionMade moves the gray highlight to the chosen
 * button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class EntityTemplateList : MonoBehaviour
{
    public List<EntityTemplate> templates;
    public List<EntityTemplateButton> Representations;
    public Vector3 ConstantOffset;
    public GameObject EntityTemplateButtonPrefab;
    public float OffsetDown=30;
    public int SelectedIndex;
    public void SendList(List<EntityTemplate> objects)
    {
        templates = objects;            
        // The count is read before the loop because removing index 0 on every pass shrinks the
        // list.
        int reps=Representations.Count;
        for (int j = 0; j < reps; j++)
        {
            Destroy(Representations[0].gameObject);
            Representations.RemoveAt(0);
        }
        reps = 0;
        int i = 0;
        // The Y scale is 0.05 per template, so 4 templates give 0.2 and an empty list gives 0.
        transform.localScale = new Vector3(transform.localScale.x,0.05f* objects.Count, transform.localScale.z);
        foreach (EntityTemplate template in objects)
        {
            GameObject obj = Instantiate(EntityTemplateButtonPrefab);
            obj.transform.SetParent(transform);
            obj.transform.position = transform.position;
            obj.transform.position += Vector3.down * (OffsetDown) * i + ConstantOffset ;

            EntityTemplateButton rep = obj.GetComponent<EntityTemplateButton>();
            rep.Choice = template;
            Representations.Add(rep);

            rep.Initialize(i);
            i++;

        }
        // With an empty list nothing is selected, and SelectedIndex keeps its old value.
        if(templates.Count>0)
        {
            // SelectedIndex is reset before SelectionMade because the old index may not exist
            // among the new buttons, and SelectionMade whitens that index first.
            SelectedIndex = 0;
            SelectionMade(0);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void SelectionMade(int i)
    {
        (Representations[SelectedIndex]).GetComponent<Image>().color = Color.white;
        (Representations[i]).GetComponent<Image>().color = Color.gray;
        SelectedIndex = i;
        // Selecting a button also sets the template used by the shared SelectionPanel.
        SelectionPanel.Main.SelectedTemplate=templates[i];
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
