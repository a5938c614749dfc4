/*
 * Screen-space health display that follows an Entity and draws bars from its GetHullHealthRequest
 * replies. Start destroys the display when no entity is set; otherwise it registers with the
 * entity and builds the bars. Each reply whose MaxShield exceeds 0.1 gets a blue shield bar,
 * stacked downward, and then one red bar shows health summed over all replies. Update moves the
 * display to the entity's screen point each frame and feeds new values to the existing bars in the
 * same order, treating the last bar as the health bar.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

public class HealthShower : MonoBehaviour
{
    public Entity entity;
    public GameObject IndicatorPrefab;
    public Vector3 offset;

    public List<IngameIndicatorBar> indicators;
    // Start is called before the first frame update
    void Start()
    {
        if (entity == null)
        {
            Destroy(this.gameObject);
            return;
        }
        entity.shower = this;


        UpdateHealth();
    }

    public void UpdateHealth()
    {
        if (entity is Requestable)
        {
            List<DataReturn> targethealth = (entity as Requestable).Request(new GetHullHealthRequest());

            float maxhp = 0;
            float currenthp = 0;
            int i = 0;
            foreach (DataReturn reply in targethealth)
            {
                if (reply is GetHullHealthData)
                {
                    GetHullHealthData hullHealth = reply as GetHullHealthData;
                    if(hullHealth.MaxShield > 0.1f)
                    {
                        IngameIndicatorBar shieldBar = Instantiate(IndicatorPrefab).GetComponent<IngameIndicatorBar>();
                        // Each bar drops by its own height times its slot: with a height of 10,
                        // slot 2 sits 20 units down, plus offset.
                        shieldBar.transform.position = transform.position + shieldBar.GetComponent<RectTransform>().rect.height * Vector3.down * (i) + offset;
                        shieldBar.transform.SetParent(transform);
                        shieldBar.InitializeIndicator(hullHealth.CurrentShield, hullHealth.MaxShield, Color.blue);
                        indicators.Add(shieldBar);
                        i++;
                    }
                    maxhp += hullHealth.MaxHealth;
                    currenthp += hullHealth.CurrentHealth;
                }
            }
            IngameIndicatorBar healthBar = Instantiate(IndicatorPrefab).GetComponent<IngameIndicatorBar>();
            healthBar.transform.position = transform.position + healthBar.GetComponent<RectTransform>().rect.height * Vector3.down * (i) + offset;
            healthBar.transform.SetParent(transform);
            healthBar.InitializeIndicator(currenthp, maxhp, Color.red);
            indicators.Add(healthBar);
        }
    }

    public void Show()
    {

    }

    public void Hide()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Once the entity is destroyed, the display removes itself.
        if(entity == null)
        {
            Destroy(this.gameObject);
            return;
        }
        if(entity is Requestable)
        {
            transform.position = Camera.main.WorldToScreenPoint(entity.transform.position);
            List<DataReturn> targethealth = (entity as Requestable).Request(new GetHullHealthRequest());

            float maxhp = 0;
            float currenthp = 0;
            int i = 0;
            foreach (DataReturn reply in targethealth)
            {
                if (reply is GetHullHealthData)
                {
                    GetHullHealthData hullHealth = reply as GetHullHealthData;
                    if (hullHealth.MaxShield > 0.1f)
                    {
                        // Keeps shield updates off the last slot, which holds health; shield
                        // replies beyond the bars built in UpdateHealth are skipped.
                        if (i < indicators.Count - 1)
                        {
                            indicators[i].UpdateIndicator(hullHealth.CurrentShield, hullHealth.MaxShield);
                        }
                        i++;
                    }
                    maxhp += hullHealth.MaxHealth;
                    currenthp += hullHealth.CurrentHealth;
                }
            }
            // Health totals are summed again every frame, so the red bar tracks changes across all
            // replies.
            indicators[indicators.Count - 1].UpdateIndicator(currenthp, maxhp);
        }
    }
}
