/*
 * A row in the hull list that shows one hull's picture, name and price; selecting it passes its
 * index to the list.
 */
using UnityEngine;

public class HullShopRepresentation : MonoBehaviour
{
    public HullToSell target;
    public int IndexAssociated;
    public HullList view;
    public UnityEngine.UI.Image image;
    public UnityEngine.UI.Text Name;
    public UnityEngine.UI.Text Price;

    public void Initialize(HullToSell hull)
    {
        image.sprite = DatabaseCollection.Main.graphics.GetSprite(hull.Image);
        // The picture's width follows the sprite's aspect ratio. The price gets "credits" appended
        // with no space, e.g. 500credits.
        image.transform.localScale = new Vector3(image.sprite.texture.width / (float)image.sprite.texture.height, 1);
        Name.text = hull.Name;
        Price.text = hull.Price.ToString() + "credits";
    }

    public void OnSelectThis()
    {
        view.Select(IndexAssociated);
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
