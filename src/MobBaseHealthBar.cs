/*
 * Shows one mob's name and health on a UI bar while the player's host entity is near it. Each
 * frame the bar is put back at the screen position recorded in Start and its size set from the
 * target's health. When the target is gone or more than 70 units away, the bar moves off screen,
 * leaves BossHealthBarController's list and destroys its own GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class MobBaseHealthBar : MonoBehaviour
{
    public Text MobName;
    public Scrollbar Bar;
    public MobBase Target;
    public Vector2 startPos;
    // Start is called before the first frame update
    void Start()
    {
        startPos = GetComponent<RectTransform>().position;
    }

    // Update is called once per frame
    void Update()
    {
        if(Target!=null)
        {
            GetComponent<RectTransform>().position = startPos;
            // Scrollbar size is the fraction of health left, so the bar shrinks as CurrentHealth
            // drops toward zero.
            Bar.size = Target.CurrentHealth / Target.MaxHealth;
            MobName.text = Target.Name;
        }
        else
        {
            GetComponent<RectTransform>().position = startPos + Vector2.up * 1000;
            // Leaving the controller's list before Destroy keeps the list from holding a destroyed
            // bar.
            BossHealthBarController.Main.MobBaseHealthBars.Remove(this);
            Destroy(this.gameObject);
            return;
        }
        // The distance is measured in world units between the player's host entity and the target.
        if (Vector3.Distance(PlayerController.Main.person.Container.HostEntity.transform.position, Target.transform.position)>70)
        {
            GetComponent<RectTransform>().position = startPos + Vector2.up * 1000; 
            BossHealthBarController.Main.MobBaseHealthBars.Remove(this);
            Destroy(this.gameObject);
            return;
        }
    }
}
