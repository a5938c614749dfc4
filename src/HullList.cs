/*
 * Horizontal strip of selectable hull offers for a HullShop. ShowList destroys the old tiles,
 * creates one per HullToSell spaced by the prefab width plus DownOffset, and widens the strip to
 * fit. Select tints the chosen tile gray and the previous one white, scrolls the strip under the
 * gamepad scheme, and notifies the Shop. GetInput steps left or right with a repeat delay. A
 * ChosenIndex of -1 means nothing is selected.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;


public class HullList : MonoBehaviour
{
    public enum ItemCategory
    {
        All, Equipment, Misc, Quest, Resources, Garbage
    }

    public bool IsBuy = true;

    public SpaceBase baseInteractedwith;

    public Container ContainerChosen;
    public List<HullToSell> CurrentList = new List<HullToSell>();
    public GameObject Representation;
    /// <summary>
    /// Set only when the selection is cleared with Select(-1), so the pane can return to it later.
    /// </summary>
    public int PrevIndex;
    public float EffectiveScaling = 0.7f;
    public List<HullShopRepresentation> representations;

    public ItemCategory Filter;
    public Vector3 ConstOffset;
    public float DownOffset;
    public bool Sell;

    public HullShop Shop;

    /// <summary>
    /// Time since the last step in GetInput, used as the repeat delay.
    /// </summary>
    public float temp = 0;
    public int tmpk = 0;

    public int ChosenIndex;

    public void Select(int i)
    {
        // Resets the old tile's tint; this relies on ChosenIndex still matching a tile in
        // representations.
        if (ChosenIndex > -1)
        {
            representations[ChosenIndex].GetComponent<Image>().color = Color.white;
            if (i == -1)
            {
                PrevIndex = ChosenIndex;
            }

        }
        if (i > -1 && CurrentList.Count > 0)
        {
            representations[i].GetComponent<Image>().color = Color.gray;

        }
        ChosenIndex = i;
        // An empty list always ends with no selection, whatever index was asked for.
        if (CurrentList.Count < 1)
        {
            ChosenIndex = -1;
        }
        if (ChosenIndex > -1 && PlayerController.Main.GetComponent<PlayerInput>().currentControlScheme == "Gamepad")
        {
            // Scrolls so the choice stays near the third slot: with 100-wide tiles, index 4 and 10
            // tiles, the offset is (4-2)*100=200, clamped to 0..500, so x is -200. Indices up to 2
            // give 0.
            GetComponent<RectTransform>().localPosition = new Vector2(-Mathf.Clamp((i - 2) * Representation.GetComponent<RectTransform>().sizeDelta.x, 0, Mathf.Max(0, (representations.Count - 5) * Representation.GetComponent<RectTransform>().sizeDelta.x)), 0);
        }

        if (ChosenIndex > -1 && ChosenIndex < CurrentList.Count)
        {
            Shop.OnSelected();
        }
    }

    public void ShowList(List<HullToSell> list)
    {
        int oldCount = representations.Count;
        // Removes the first entry oldCount times, which empties the list completely.
        for (int i = 0; i < oldCount; i++)
        {
            Destroy(representations[0].gameObject);
            representations.RemoveAt(0);
        }

        oldCount = 0;
        int k = 0;
        CurrentList = list;

        foreach (HullToSell hull in CurrentList)
        {
            GameObject go = Instantiate(Representation);
            go.transform.SetParent(transform, false);

            // Starts each tile at the strip's own position, then shifts it k steps to the right in
            // local space.
            go.GetComponent<RectTransform>().position = GetComponent<RectTransform>().position;
            RectTransform trans = go.GetComponent<RectTransform>();
            trans.localPosition = trans.localPosition +
                (Vector3.right * (Representation.GetComponent<RectTransform>().rect.width + DownOffset) * k) + ConstOffset;

            HullShopRepresentation representation = go.GetComponent<HullShopRepresentation>();
            representation.IndexAssociated = k;

            representation.view = this;

            representations.Add(representation);

            representation.Initialize(hull);
            k++;
        }

        // Strip width is count times the step: 3 hulls that are 200 wide with a DownOffset of 10
        // give 630.
        GetComponent<RectTransform>().sizeDelta = new Vector2(k * (Representation.GetComponent<RectTransform>().rect.width + DownOffset), GetComponent<RectTransform>().sizeDelta.y);

        // Keeps a selection that is still in range; one past the new end resets to 0 without
        // tinting any tile.
        if (ChosenIndex < CurrentList.Count && ChosenIndex > -1)
        {
            representations[ChosenIndex].GetComponent<Image>().color = Color.gray;
        }
        else if (ChosenIndex > -1)
        {
            ChosenIndex = 0;
        }
    }
    public void GetInput(Vector2 vec)
    {
        if (ChosenIndex > -1)
        {
            // After a step, the next one waits more than 0.15 seconds; stick movement under 0.02
            // on x is ignored.
            if (temp > 0.15f)
            {
                if (vec.x < -0.02f)
                {
                    if (ChosenIndex > 0)
                    {
                        Select(ChosenIndex - 1);
                    }
                    temp = 0;

                }


                if (vec.x > 0.02f)
                {
                    if (ChosenIndex < CurrentList.Count - 1)
                    {
                        Select(ChosenIndex + 1);
                    }
                    temp = 0;

                }

            }
            else
            {
                temp += Time.deltaTime;
            }
        }
        else
        {
            // With no selection, any input first selects index 0, whatever the direction.
            Select(0);
        }
    }
}
