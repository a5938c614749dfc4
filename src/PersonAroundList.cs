/*
 * Vertical list of people for TalkToPanel. ShowList builds one PersonToTalkRepresentation row per
 * person. Select highlights a row, reports its person to View and scrolls the list. GetInput walks
 * the rows from the stick with a repeat delay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class PersonAroundList : MonoBehaviour
{
    public List<PersonToTalkRepresentation> representations = new List<PersonToTalkRepresentation>();
    public GameObject Representation;

    public TalkToPanel View;

    public Vector3 ConstOffset;
    public float DownOffset;

    public float temp = 0f;

    public int tmpk;

    public List<Person> CurrentList = new List<Person>();

    public int ChosenIndex;

    public void Select(int i)
    {
        if (ChosenIndex > -1)
        {
            representations[ChosenIndex].GetComponent<Image>().color = Color.white;
            
        }
        if (i > -1)
        {
            representations[i].GetComponent<Image>().color = Color.gray;
            if (View != null) View.OnPersonChosen(representations[i].targ);
        }
        ChosenIndex = i;
        // Scrolls the list so the chosen row stays about fourth from the top. With 30-unit rows,
        // 20 people and i of 8, y is clamp(150, 0, 300) minus 0.01, which is 149.99.
        float rowHeight = Representation.GetComponent<RectTransform>().sizeDelta.y;
        GetComponent<RectTransform>().localPosition = new Vector2(0f, Mathf.Clamp((i - 3) * rowHeight, 0f, (representations.Count - 10) * rowHeight) - 0.01f);
    }

    public void ShowList(List<Person> list)
    {
        // Old rows are destroyed by repeatedly taking element 0, using the count read beforehand.
        int num = representations.Count;
        for(int i=0; i < num; i++)
        {
            Destroy(representations[0].gameObject);
            representations.RemoveAt(0);
        }
        num = 0;
        int k = 0;
        CurrentList = list;
        foreach (Person person in CurrentList)
        {
            GameObject row = Instantiate(Representation);
            row.transform.SetParent(transform, false);
            row.GetComponent<RectTransform>().localPosition=GetComponent<RectTransform>().localPosition;
            row.GetComponent<RectTransform>().localPosition += Vector3.down* (Representation.GetComponent<RectTransform>().rect.height+DownOffset)*k+ConstOffset;
            PersonToTalkRepresentation representation = row.GetComponent<PersonToTalkRepresentation>();
            representation.AssociatedIndex = k;
            representation.view = this;
            representations.Add(representation);
            representation.Initialize(person);
            k++;
        }
        // Resizes the container's height to fit every row, including each row's DownOffset gap.
        GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x,
            k*(Representation.GetComponent<RectTransform>().rect.height+DownOffset));

        if (representations.Count > 0)
            representations[0].GetComponent<Image>().color = Color.white;
        // After a rebuild nothing is chosen; the first row is only reset to white.
        ChosenIndex = -1;
       
    }

    

    public void GetInput(Vector2 vec)
    {
        // Once a row is chosen, a move needs temp above 0.15 s and resets it; other calls add
        // Time.deltaTime. Up (positive y) goes to the previous row and down to the next, stopping
        // at either end.
        if (ChosenIndex > -1)
        {
            if (temp > 0.15f)
            {
                if (vec.y > 0.02f)
                {
                    if (ChosenIndex > 0)
                    {
                        Select(ChosenIndex - 1);
                    }
                    temp = 0f;
                }
                if (vec.y < -0.02f)
                {
                    if (ChosenIndex < CurrentList.Count - 1)
                    {
                        Select(ChosenIndex + 1);
                    }
                    temp = 0f;
                    return;
                }
                return;
            }
            else temp += Time.deltaTime;
        }
        else
        {
            // With nothing chosen, pushing down selects row 0 at once if the list has any rows.
            if (vec.y < -0.02f)
            {
                if (ChosenIndex < CurrentList.Count - 1)
                {
                    Select(ChosenIndex + 1);
                }
                temp = 0f;
            }
        }
        
    }

}
