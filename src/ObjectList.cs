/*
 * Rebuilds a vertical column of ObjectBoxEditor entries, one per object, each placed offset units
 * below the previous one, starting from this transform plus ConstOffset. A selection from an entry
 * goes through SelectObject to Holder.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class ObjectList : MonoBehaviour
{
    public List<object> Objects;

    public List<ObjectBoxEditor> objectBoxes = new List<ObjectBoxEditor>();

    public Vector3 ConstOffset;

    public ObjectHolder Holder;

    public GameObject BoxPrefab;

    public float offset = 30f;

    public void SendList(List<object> objects)
    {
        var boxCount = objectBoxes.Count;
        // The count is fixed up front because RemoveAt(0) shrinks the list, so removing index 0
        // that many times empties it.
        for (int i = 0; i < boxCount; i++) 
        {
            Destroy(objectBoxes[0].gameObject);
            objectBoxes.RemoveAt(0);
        }
        var downOffset = 0;
        foreach (var obj in objects) 
        {
            var newTarget = Instantiate(BoxPrefab);

            newTarget.transform.SetParent(transform);
            newTarget.transform.position = transform.position;
            newTarget.transform.position += Vector3.down * offset * downOffset + ConstOffset;
            var boxEditor = newTarget.GetComponent<ObjectBoxEditor>();

            boxEditor.TargetObject = obj;
            // The height is reset for each entry to leave room for five extra rows. After the
            // third object (downOffset 2) it is offset*7, which is 210 with the default 30.
            GetComponent<RectTransform>().sizeDelta = new Vector2(GetComponent<RectTransform>().sizeDelta.x, offset * (downOffset + 5));
            objectBoxes.Add(boxEditor);

            boxEditor.Initialize();
            downOffset = downOffset + 1;
        }
    }
    public void SelectObject(object obj)
    {
        Holder.SelectObject(obj);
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
