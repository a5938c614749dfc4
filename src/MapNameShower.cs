using UnityEngine;
using UnityEngine.UI;

public class MapNameShower : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Reads the name again every frame, so renames show up right away.
        GetComponent<Text>().text = Core.Main.CurrentMapInfo.Name;
    }
}
