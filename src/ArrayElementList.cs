/*
 * Builds a vertical list of row objects, one per element of a given list, and keeps the gray
 * highlight in step with the owning ArrayParameter's ChosenIndex. SendList throws away the old
 * rows, creates a copy of Representation for each element and stacks the copies downward. Choose
 * moves the highlight and forwards the index to Main and to Main's Chooser. Add and Remove only
 * forward to Main.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ArrayElementList : MonoBehaviour
{
    public GameObject Representation;
    public Vector3 ConstOffset;
    public float DownOffset;

    public List<object> Objects;

    public List<ArrayElementRepresentation> representations = new List<ArrayElementRepresentation>();

    public ArrayParameter Main;
    public void SendList(List<object> list)
    {
        int reps = representations.Count;
        // The row count is read before the loop because the list shrinks while the loop runs, and
        // index 0 is removed on every pass.
        for (int j = 0; j < reps; j++)
        {
            Destroy(representations[0].gameObject);
            representations.RemoveAt(0);
        }
        reps = 0;
        int i = 0;

        Objects = list;
        foreach (object element in Objects)
        {
            GameObject obj = Instantiate(Representation);
            obj.transform.SetParent(transform);
            obj.transform.position=transform.position;
            // Row i is placed i row-heights (each plus DownOffset) below the list's origin and
            // then shifted by ConstOffset; for example, row height 20, DownOffset 5 and i = 2 put
            // the row 50 units down.
            obj.transform.position += Vector3.down * (Representation.GetComponent<RectTransform>().rect.height+DownOffset) * i + ConstOffset;
            ArrayElementRepresentation rep= obj.GetComponent<ArrayElementRepresentation>();
            rep.AssociatedIndex=i;
            representations.Add(rep);
            rep.Initialize(element);

            i++;
            // The height leaves room for one extra row: after 3 elements it is (height +
            // DownOffset) * 4.
            GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x,(Representation.GetComponent<RectTransform>().rect.height + DownOffset)*(i+1));
        }
        // If the list shrank past the old choice, ChosenIndex goes back to 0 and no row is
        // highlighted.
        if(Main.ChosenIndex<Objects.Count)
        {
            (representations[Main.ChosenIndex]).GetComponent<Image>().color = Color.gray;
        }
        else
        {
            Main.ChosenIndex = 0;
        }
    }
    
    public void UpdateList()
    {
        SendList(Objects);
    }
    public void Add()
    {
        Main.NewElement();
    }
    public void Remove()
    {
        Main.DeleteSelected();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// The row at the old ChosenIndex is turned white first, so ChosenIndex must still be a valid
    /// row index when this is called.
    /// </summary>
    public void Choose(int i)
    {
        (representations[Main.ChosenIndex]).GetComponent<Image>().color =Color.white;
        (representations[i]).GetComponent<Image>().color = Color.gray;
        Main.ChosenIndex = i;
        Main.Chooser.Select(i);
    }
}
