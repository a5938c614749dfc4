/*
 * A popup for choosing how many units of an item to act on. Initialize sets the slider range from
 * 0 to the item's Quantity, stores the callback and shows the popup. Update keeps the counter and
 * total price current, and for buying caps the amount to what the player can afford. Action passes
 * the truncated slider value to the callback and then hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class QuantitySelector : MonoBehaviour
{
    static QuantitySelector _Main;
    public static QuantitySelector Main { 
        get
        {
            if (_Main == null)
                _Main = GameObject.FindAnyObjectByType<QuantitySelector>();
            return _Main; 
        }
    }
    public Image Icon;
    public TextMeshProUGUI ActionLabel;
    public TextMeshProUGUI ItemName;
    public TextMeshProUGUI Price;
    public TextMeshProUGUI Counter;
    public Slider slider;

    public int NumChosen;
    public float PricePerUnit;
    public delegate void IntVoidFunc(int num);
    public IntVoidFunc ActionToLaunch;

    public void Initialize(string action, IntVoidFunc func, Item item, float PricePerUnit = 0f)
    {
        ActionLabel.text = action;
        Icon.sprite = DatabaseCollection.Main.graphics.GetSprite(item.Icon);
        slider.maxValue = item.Quantity;
        slider.value = 0;
        ItemName.text = item.Name;
        ActionToLaunch = func;
        this.PricePerUnit = PricePerUnit;
        // A price under 0.01 counts as free, so the price text is cleared and Update skips the
        // price logic.
        if (PricePerUnit < 0.01f)
        {
            Price.text = "";
        }
        Open();
    }
    public void Close() {
        // Hiding and showing are done by moving the popup far off screen and back to the origin,
        // not by deactivating it.
        gameObject.transform.localPosition = new Vector3(0,4000,0);
    }
    public void Open()
    {
        gameObject.transform.localPosition = new Vector3(0, 0, 0);
    }
    public void Action()
    {
        ActionToLaunch((int)slider.value);
        Close();
    }
    public void Cancel()
    {
        Close();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        NumChosen = (int)slider.value;
        Counter.text = ((int)slider.value).ToString() + "/" + ((int)slider.maxValue).ToString();
        if (PricePerUnit > 0.01f)
        {
            // Buying is capped by the player's money. With 250 money, a price of 100 and the
            // slider at 5, NumChosen becomes 2, the slider is pulled back to 2 and the price reads
            // 200 cr. The cap only applies when the action label is exactly Buy.
            if ((ActionLabel.text == "Buy") && (PricePerUnit * slider.value > PlayerController.Main.person.Money))
            {
                NumChosen = (int)(PlayerController.Main.person.Money / PricePerUnit);
                slider.value = NumChosen;
            }
            Price.text = ((int)slider.value * PricePerUnit).ToString() + " cr";
        }
    }
}
