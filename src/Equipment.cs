/*
 * Base for wearable items: adds slot type, current and maximum durability and tech level to Item,
 * and appends durability as truncated integers, such as "Durability: 37/60", to the description
 * and short parameter texts. RequestAttention does nothing here; Engine overrides it.
 */
using UnityEngine;

[System.Serializable]
public class Equipment : Item, Updateable
{
    public EquipmentType Type;
    public float MaxDurability;
    public float Durability;
    public int TechLevel;

    public Equipment(string descr) : base(descr)
    {
    }
    public Equipment(ItemTemplate descr) : base(descr)
    {

    }

    public virtual void RequestAttention(UpdateReason reason)
    {

    }

    public override string GetShortDescription()
    {
        string retv = base.GetShortDescription();

        retv += "\nDurability: " + ((int)Durability).ToString() + "/" + ((int)(MaxDurability)).ToString();

        return retv;
    }

    public override string GetItemTypeText()
    {
        return TextParser.Parse(Type);
    }

    public override string ShortParams()
    {
        return base.ShortParams() + "<Repair>  " + ((int)Durability).ToString()+"/"+ ((int)(MaxDurability)).ToString();
    }
}
