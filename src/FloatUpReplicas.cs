/*
 * Spawns text replicas under this transform, each aimed at a game object and given a lifetime from
 * its text length.
 */
using UnityEngine;

public class FloatUpReplicas : MonoBehaviour
{
    public GameObject ReplicaPrefab;

    static FloatUpReplicas _Main;
    public static FloatUpReplicas Main
    {
        get
        {
            if (_Main == null)
            {
                _Main = FindObjectOfType<FloatUpReplicas>();
            }

            return _Main;
        }
    }

    public void Say(GameObject obj, string txt)
    {
        // The division is done on integers before the result becomes a float: 10 characters give
        // 3, and fewer than 3 characters give 0.
        float Lifetime = txt.Length / 3;
        Replica rep = Instantiate(ReplicaPrefab).GetComponent<Replica>();
        rep.transform.SetParent(transform);
        rep.Aim = obj;
        rep.Text = txt;
        rep.Lifetime = Lifetime;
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
