using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One card on the new-game screen, filled from a manned ship template and passing that template on
/// when chosen.
/// </summary>
public class NewGameProfile : NewGameProfileGeneric
{
    public Text Name;
    public Text Description;
    public Image Portrait;
    public MannedShipTemplate Template;

    /// <summary>
    /// Stores the template last so Choose always hands over the template whose text and portrait
    /// are shown.
    /// </summary>
    public void LoadMannedShipTemplate(MannedShipTemplate tmp)
    {
        Name.text = tmp.ID;
        Description.text = tmp.Description;
        Portrait.sprite = (DatabaseCollection.Main.graphics.GetSprite(tmp.person.Portrait));

        Template = tmp;

    }

    public override void Choose()
    {
        NewGameStarter.Main.Choose(Template);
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
