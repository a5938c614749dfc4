/*
 * Lays out a horizontal row of DecisionOptionRepresentation views for a decision tree node's
 * options, and each SendList rebuilds the row from scratch. Add appends a blank DecisionOption to
 * the view's current node and redraws from that node's list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class OptionsList : MonoBehaviour
{
    public List<DecisionOptionRepresentation> representations = new List<DecisionOptionRepresentation>();
    public List<DecisionOptionRepresentation> Representations;

    public GameObject Representation;

    public Vector3 ConstOffset;
    public float DownOffset;

    public List<DecisionOption> Objects;

    public DecisionTreeNodeView view;
    public void SendList(List<DecisionOption> list)
    {
        // Old views are destroyed front to back. The count is taken before RemoveAt shrinks the
        // list.
        var count = representations.Count;
        for (int i = 0; i < count; i++)
        {
            Destroy(representations[0].gameObject);
            representations.RemoveAt(0);
        }
        var column = 0;
        // Objects keeps the same list instance, so UpdateList redraws any changes made to that
        // list elsewhere.
        Objects = list;
        foreach (var obj in Objects)
        {
            var newTarget = Instantiate(Representation);

            newTarget.transform.SetParent(transform);
            newTarget.transform.position = transform.position;
            // Each column shifts right by the prefab's rect width plus DownOffset. With width 100
            // and DownOffset 10, the third option sits 220 right of the anchor, plus ConstOffset.
            newTarget.transform.position += Vector3.right * (Representation.GetComponent<RectTransform>().rect.width + DownOffset) * column + ConstOffset;
            var representation = newTarget.GetComponent<DecisionOptionRepresentation>();

            representation.Initialize(obj);
            representation.view = view;
            representations.Add(representation);
            column = column + 1;
        }
    }

    public void UpdateList()
    {
        SendList(Objects);
    }

    public void Add()
    {
        view.currentNode.options.Add(new DecisionOption());
        SendList(view.currentNode.options);
    }

    public void Remove()
    {

    }
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Choose(int i)
    {

    }
}
