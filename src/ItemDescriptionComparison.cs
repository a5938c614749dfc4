using UnityEngine;
using TMPro;

/// <summary>
/// Compact item card used beside the main description for comparison.
/// </summary>
public class ItemDescriptionComparison : MonoBehaviour
{
    public TextMeshProUGUI Label;
    public TextMeshProUGUI ShortDescr;
    public UnityEngine.UI.Image Icon;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    public void FillWithItem(Item it)
    {
        Icon.sprite = DatabaseCollection.Main.graphics.GetSprite(it.Icon);
        Label.text = it.Name;
        ShortDescr.text = it.GetShortDescription();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
