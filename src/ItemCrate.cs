/*
 * Pickup crate in the scene. On Start it registers with Core.Main.Crates and grows in from zero
 * scale. It spins each frame and shows its first item as the interaction text. Interacting from a
 * ship moves that item into the ship's cargo and destroys the crate, which removes it from the
 * registry.
 */
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public class ItemCrate : MonoBehaviour, Interactable
{
    public Container Items = new Container();

    public string GetAction()
    {
        // Only the first stack is shown, e.g. "(E) Fuel x3".
        if (Items.Items.Count > 0)
        {
            return "(E) " + Items.Items[0].Name + " x" + Items.Items[0].Quantity.ToString();
        }
        return "Empty";
    }

    public void Update()
    {
        // Turns 40 degrees per second around the z axis, whatever the frame rate.
        transform.Rotate(0,0,40*Time.deltaTime);
    }

    public void Start()
    {
        Core.Main.Crates.Add(this);
        StartCoroutine("Birth");
    }

    /// <summary>
    /// Grows the crate in 21 steps of 5% of its starting scale, from 0 to full, waiting about 0.01
    /// seconds between steps.
    /// </summary>
    IEnumerator Birth()
    {
        Vector3 fullScale = transform.localScale;
        for (int i = 0; i <= 20; i++)
        {
            transform.localScale = fullScale*(i*0.05f);
            yield return new WaitForSeconds(0.01f);
        }
    }

    private void OnDestroy()
    {
        // Core.Main may already be gone during scene teardown, so the registry removal is skipped
        // then.
        if (Core.Main != null)
        {
            Core.Main.Crates.Remove(this);
        }
    }

    /// <summary>
    /// Gives only the first stack to the ship's cargo; the crate is destroyed even when it is empty
    /// or holds more stacks.
    /// </summary>
    public virtual void PickUp(Ship sh)
    {
        if (Items.Items.Count > 0)
        {
            Items.GiveItem(sh.Cargo, Items.Items[0]);
        }
        Destroy(gameObject);
    }

    public void Interact()
    {
        // Does nothing unless the player's person is aboard a ship; the host entity is then cast
        // to Ship.
        if (PlayerController.Main.CheckIfShipped())
            PickUp(PlayerController.Main.person.Container.HostEntity as Ship);
    }

    /// <summary>
    /// The interaction distance is a fixed 5 units.
    /// </summary>
    public float GetDistance()
    {
        return 5;
    }
}
