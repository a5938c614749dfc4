/*
 * Rebuilds a vertical list of ChoiceRepresentation entries from any IList and highlights one
 * chosen entry. Each entry gets the shared View, the func tag and its own index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LocationList : MonoBehaviour
{
    public GameObject Representation;
    public Vector2 ConstOffset;
    public float DownOffset;

    public List<ChoiceRepresentation> representations = new List<ChoiceRepresentation>();

    public AdventureNodeView View;

    public void SendList(System.Collections.IList list, string func="Location")
    {
        // Old entries are destroyed and cleared first, so indexes in representations match indexes
        // in the list passed in.
        for (int i = 0; i < representations.Count; i++)
        {
            Destroy(representations[i].gameObject);
        }

        representations.Clear();

        for (int i = 0; i < list.Count; i++)
        {
            ChoiceRepresentation r = Instantiate(Representation, ConstOffset, Representation.transform.rotation, transform).GetComponent<ChoiceRepresentation>();
            // Entries stack downward from the local origin: with a DownOffset of 40, entry 2 sits
            // at (0, -80).
            r.GetComponent<RectTransform>().localPosition = Vector2.zero + i * DownOffset * Vector2.down;
            r.view = View;
            r.func = func;
            r.PushObj(list[i], i);

            representations.Add(r);
        }
    }

    /// <summary>
    /// Sets the previous entry back to white when prev_num is in range, then marks num gray; num
    /// must be a valid index.
    /// </summary>
    public void ChooseOption(int num, int prev_num=0)
    {
        if (prev_num < representations.Count && prev_num >= 0)
        {
            representations[prev_num].GetComponent<Button>().image.color = Color.white;
        }

        representations[num].GetComponent<Button>().image.color = Color.gray;        
    }
}
