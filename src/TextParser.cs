/*
 * Converts game values into rich-text strings for display. Parse gives known item and equipment
 * enum values a coloured label, replaces icon tokens in plain strings with sprite tags, and
 * otherwise falls back to ToString. FormatWithRespectToContext first fills each {id} placeholder
 * with a random entry from the string database. Then, when a context is passed, it replaces each
 * #key# with the name of the matching context object, wrapped in a gold colour tag.
 */
using System;
using System.Text.RegularExpressions;


public class TextParser
{


    public static string Parse(object s)
    {
        // An enum value that is not listed here falls through to the later checks and ends up as
        // its plain ToString text.
        if (s is ItemType)
        {
            ItemType type = (ItemType)s;
            if (type == ItemType.Equipment)
            {
                return "<color=#8383D4ff>Equipment</color>";
            }
            else if (type == ItemType.Resource)
            {
                return "<color=#92BA92ff>Resource</color>";
            }
        }

        if (s is EquipmentType)
        {
            EquipmentType type = (EquipmentType)s;
            if (type == EquipmentType.Engine)
            {
                return "<color=#15CACAff>Engine</color>";
            }
            else if (type == EquipmentType.Weapon)
            {
                return "<color=#E86B95ff>Weapon</color>";
            }
            else if (type == EquipmentType.ShieldGenerator)
            {
                return "<color=#11DA11ff>Shield</color>";
            }
            else if (type == EquipmentType.Radar)
            {
                return "<color=#E52AE5ff>Radar</color>";
            }
            else if (type == EquipmentType.ServiceDroid)
            {
                return "<color=#F3F332ff>Droid</color>";
            }
        }

        // Each token is replaced on its own. For example, "<DPS> 12 <Speed>" becomes "<sprite=0>
        // 12 <sprite=1>".
        if (s is string)
        {
            s = ((string)s).Replace("<DPS>", "<sprite=0>");
            s = ((string)s).Replace("<Speed>", "<sprite=1>");
            s = ((string)s).Replace("<Energy>", "<sprite=2>");
            s = ((string)s).Replace("<Radar>", "<sprite=3>");
            s = ((string)s).Replace("<Repair>", "<sprite=4>");
            s = ((string)s).Replace("<Weight>", "<sprite=5>");
        }

        // No branch handles a null argument, so null reaches ToString here and throws
        // NullReferenceException.
        return s.ToString();
    }

    public static string FormatWithRespectToContext(string str, Context cont = null)
    {
        string copystr = (string)str.Clone();
        // The lazy pattern matches each brace pair separately, so "{a} and {b}" gives two matches.
        // Matching continues over the text as it was before any replacement, and Replace swaps
        // every copy of the same placeholder for a single random pick.
        for (Match m = Regex.Match(copystr, "{(.*?)}"); m.Success; m = m.NextMatch())
        {
            foreach (Capture c in m.Captures)
            {
                string id = c.Value.Replace("{", "").Replace("}", "");
                StringCollection stc = DatabaseCollection.Main.stBase.GetStringCollectionFromID(id);
                // An id the database does not know stays in the text unchanged, braces included.
                if (stc != null)
                {
                    copystr = copystr.Replace(c.Value, stc.GetRandom());
                }
            }
        }
        // The pattern takes a # and its run of non-# characters up to the next #. For example,
        // "#captain#" looks up the key "captain".
        if (cont != null)
            for (Match m = Regex.Match(copystr, $"#[^#]+#"); m.Success; m = m.NextMatch())
            {

                foreach (Capture c in m.Captures)
                {
                    string val = "";
                    if (cont.ContextDict.ContainsKey(c.Value.Replace("#", "")))
                    {
                        object entry = cont.GetObject<object>(c.Value.Replace("#", ""));
                        // Each match here holds a single capture, so this break simply leaves the
                        // token in place and moves on to the next match.
                        if (entry == null) { break; }

                        if (entry is Ship)
                        {
                            // A ship is shown by the name of the first entry in its passenger
                            // list.
                            val = (entry as Ship).Passengers.Passengers[0].Name;
                        }
                        else
                        if (entry.GetType().GetField("Name") != null)
                        {
                            val = entry.GetType().GetField("Name").GetValue(entry).ToString();
                        }
                        else
                        {
                            // Anything else is read from the context as a string. A null result
                            // produces the "not found" text below.
                            val = cont.GetObject<string>(c.Value.Replace("#", ""));
                        }

                        if (val != null)
                        {
                            copystr = copystr.Replace(c.Value, $"<color=#ffd700ff>{val}</color>");
                        }
                        else
                        {
                            copystr = copystr.Replace(c.Value, $"<color=#ffd700ff>{c.Value} not found</color>");
                        }


                    }
                }

            }

        return copystr;
    }

}
