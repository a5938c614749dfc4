/*
 * Shows 14 layer rows, made from LayerRepPrefab and stacked downward from this object, and keeps
 * them in step with EditRenderMode's mask. Start creates the rows. Update fetches the mask again
 * and re-initialises every row each frame. Modify sets or clears one bit and pushes the mask back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EditorLayers : MonoBehaviour
{
    public List<LayerRepresentationEditor> LayerReps = new List<LayerRepresentationEditor>();

    public GameObject LayerRepPrefab;

    public Vector3 Offset;
    public float DOffset;

    public LayerMask CurrentMask;


    public void Start()
    {
        CurrentMask = EditRenderMode.Main.GetCurrentMask();
        for(int i = 0; i < 14; i++)
        {
            GameObject obj = Instantiate(LayerRepPrefab);
            // Row i sits DOffset * i below this object, plus Offset. For example, i = 3 with
            // DOffset 30 is 90 units down.
            obj.transform.position = transform.position + DOffset * i * Vector3.down + Offset;
            obj.GetComponent<LayerRepresentationEditor>().Initialize(i, this);
            obj.transform.SetParent(transform);
            LayerReps.Add(obj.GetComponent<LayerRepresentationEditor>());
        }
    }

    public void Update()
    {
        CurrentMask = EditRenderMode.Main.GetCurrentMask();
        for (int i = 0; i < 14; i++)
        {
            // Indexes all 14 rows, so Start must have created them.
            LayerReps[i].Initialize(i, this);
        }
    }
    public void Modify(int lr, bool val)
    {
 
        if(val)
        {
            // Layer lr maps to bit lr, so lr 5 adds 32. Clearing ANDs with the inverted bit.
            CurrentMask |= 1 << lr;
            
        }
        else
        {
            CurrentMask &= ~(1 << lr);
            


        }
        EditRenderMode.Main.UpdateMask(CurrentMask);


    }
}
