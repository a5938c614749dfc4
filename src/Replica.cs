using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Floating text pinned 70 pixels above its target on screen.
/// </summary>
public class Replica : MonoBehaviour
{
    public GameObject Aim;
    public string Text;
    public float Lifetime = 1f;
    // Start is called before the first frame update
    void Start()
    {
        GetComponentInChildren<Text>().text = TextParser.FormatWithRespectToContext(Text,null);
    }

    // Update is called once per frame
    void Update()
    {
        // Removed at once when its target is gone.
        if(Aim == null)
        {
            Destroy(this.gameObject);
            return;
        }
        transform.position = Camera.main.WorldToScreenPoint(Aim.transform.position)+Vector3.up*70;
        Lifetime -= Time.deltaTime;
        // Destroyed once the remaining lifetime drops below zero.
        if ( Lifetime < 0)
            Destroy(this.gameObject);
    }
}
