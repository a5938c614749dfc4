/*
 * Drives a computer-controlled person's ship. A long-term goal supplies a queue of modes, and each
 * mode runs until it reports back through OnModeFinished, which starts the next step. Attacks are
 * added up per attacker until they cross a threshold and switch the ship into a BattleMode. Update
 * runs BackgroundUpdate only for ships not marked IsBackground. BackgroundUpdate advances the
 * active mode or picks a new one, and it repairs and upgrades the ship while docked. A coroutine
 * polls the surroundings, and React picks dialog answers by weighted emotional preference.
 */
using MoonSharp.Interpreter;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UIElements;

[MoonSharpUserData]
public class ArtificialController : Controller, Interactable 
{
    /// <summary>
    /// Damage taken from each attacker since the last reaction or goal change. The controller
    /// reacts to an attacker once its total is above 30.
    /// </summary>
    public Dictionary<Entity, float> AttackMemory = new Dictionary<Entity, float>();
    public string InMode;
    public float RadiusVision = 20f;
    /// <summary>
    /// Not read anywhere in this class.
    /// </summary>
    int count = 10;
    public LongTermGoal Goal;
    /// <summary>
    /// Seconds left until the next docked upgrade. It starts at 10 and is reset to a random 20–39
    /// after each upgrade.
    /// </summary>
    public float UpgradeTimer = 10f;

    public ControllerMode CurrentMode
    {
        get; set;
    }
    public bool IsInRaid = false;
    public void GoTo(Vector2 pos)
    {

    }

    public void Fire(int weapon)
    {

    }

    public void LookAtPoint(Vector2 pos)
    {

    }

    public void Say(string Line)
    {

    }

    public void Buy(string goods, SpaceBase bas)
    {

    }

    public  void TakeLongTermGoal(LongTermGoal goal, bool Interrupt = false)
    {
        // Clears accumulated damage even when the same goal is passed again.
        AttackMemory.Clear();
        if (Goal != goal)
        {
            // ChangeMode ignores requests while a mode is active. Without Interrupt, the running
            // mode keeps going and FollowNewGoal's request is dropped.
            if (Interrupt)
            {
                CurrentMode = null;
            }
            Goal = goal;
            Goal.currentStep = 0;
            FollowNewGoal();
        }
    }

    public void Sell(string goods, SpaceBase bas)
    {

    }

    public void InitiateDialog(string Dialog, Person pers)
    {

    }

    public  void ReactToAttack(Entity attacker)
    {
        if (attacker == null)
        {
            return;
        }
        // If already fighting, the attacker just joins the enemy list instead of starting a second
        // battle.
        if (CurrentMode is BattleMode)
        {
            ((BattleMode)CurrentMode).Enemies.Add(attacker);
            return;
        }
        if (person.CurrentRaid != null)
        {
            person.CurrentRaid.Attack(attacker);
        }
        BattleMode battle = new BattleMode(attacker);
        if (attacker is Ship)
        {
            // Assumes the attacking ship has at least one passenger; its first passenger is
            // recorded as the one who started the fight.
            battle.cont.SetObject("initiator", (attacker as Ship).Passengers.Passengers[0]);
            // When the person has an OnAttacked dialog, the attacker's pilot is handed that dialog
            // and no battle is started here.
            if (person.OnAttacked != null && person.OnAttacked != "")
            {
                DecisionTree node = DatabaseCollection.Main.treeBase.GetNodeFromID(person.OnAttacked);
                node.context.SetObject("initiator", (attacker as Ship).Passengers.Passengers[0]);
                (attacker as Ship).Passengers.Passengers[0].controller.React(node.GetFirst(person));

                return;
            }
        }
        InterruptWithMode(battle);
    }

    public override void OnAttack(float dmg, Entity attacker)
    {
        base.OnAttack(dmg, attacker);
        // Hits from ships other than the player's own ship are not counted. Non-ship attackers and
        // the player still are.
        if (attacker is Ship && attacker != PlayerController.Main.person.Container.HostEntity)
        {
            return;
        }
        // Damage is only tracked while some mode other than HeistMode is running.
        if (CurrentMode != null && !(CurrentMode is HeistMode))
        {
            if (AttackMemory.ContainsKey(attacker))
            {
                // Example: hits of 20 and then 15 store 20 and then 35. A third hit sees 35 > 30,
                // clears the entry and calls ReactToAttack. That hit's damage is not stored.
                if (AttackMemory[attacker] > 30f)
                {
                    AttackMemory.Remove(attacker);
                    ReactToAttack(attacker);
                }
                else
                {
                    AttackMemory[attacker] += dmg;
                }
            }
            else
            {
                AttackMemory.Add(attacker, dmg);
            }
        }
    }

    public void InterruptWithMode(ControllerMode mode)
    {
        // The previous mode is dropped without its End being called.
        CurrentMode = null;
        if (Goal!= null)
        {
            // Steps back one so that, after the interrupting mode finishes, FollowNewGoal rebuilds
            // the step that was cut off. Example: currentStep 3, meaning modes[2] is running,
            // becomes 2, so modes[2] is built again.
            Goal.currentStep -= 1;
        }
        ChangeMode(mode);
    }


    public void ChangeMode(ControllerMode mode)
    {
        // Does nothing while a mode is active; callers clear CurrentMode first. A null mode leaves
        // the controller with no mode and InMode unchanged.
        if (CurrentMode == null)
        {
            if (mode != null)
            {
                InMode = mode.ToString();

            }
            CurrentMode = mode;
            mode?.Initialize(this);
        }
    }
     
    public void StopEverything()
    {
        CurrentMode = null;
    }

    public List<Entity> GetVision()
    {
        if (CheckIfShipped())
        {
           // Scans around the host entity, not this object's transform, using the controller's
           // collider mask.
           return person.Container.HostEntity.Scan(RadiusVision, ConsidersColliders);
        }
        // A person without a ship sees nothing.
        return new List<Entity>();
    }

    public List<ItemCrate> CheckItemsAround(float dist)
    {

        return Core.Main.GetCratesInRadius(transform.position, dist);
    }

   

    private void ReactToSurroundings(float dist)
    {
        // Each nearby person and crate is passed to the person's own handlers; empty lists simply
        // do nothing.
        var crates = CheckItemsAround(dist);
        var pers = GetPeopleAround(dist);
        if (pers.Count > 0)
        {
            foreach (var p in pers)
            {
                person.OnPersonReact(p);
            }
        }
        if (crates.Count > 0)
        {
            foreach (var c in crates)
            {
                person.OnItemReact(c);
            }
        }
    }


    IEnumerator LookingAround() 
    {
        // Polls every 0.1s while paused. It checks 40 units around every 0.5s when shipped and
        // only waits 3s when not. The wait happens before the scan.
        while (gameObject != null)
        {
            if (!Core.Main.Paused)
            {
                if (CheckIfShipped())
                {
                    yield return new WaitForSeconds(0.5f);
                    ReactToSurroundings(40);
                } else
                {
                    yield return new WaitForSeconds(3f);
                }
            } else
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
    }

    public virtual void FollowNewGoal()
    {
        if (Goal!=null)
        {
            // If GetNextGoal returns null, the step is not advanced and the goal is kept, so
            // BackgroundUpdate retries on later frames.
            if (Goal.currentStep < Goal.modes.Count)
            {
                ControllerMode mode = Goal.GetNextGoal();
                if (mode != null)
                {
                    Goal.currentStep += 1;
                    ChangeMode(mode);
                }
                
            } else
            {
                // When every step is used up, the goal is cleared but nothing is installed in this
                // call. The next BackgroundUpdate with no mode goes idle.
                Goal = null;
            }
        } else
        {
            GoToIdle();
        }
    }

    public void GoToIdle()
    {
        // Raid members who are not the leader follow the leader's ship instead of idling.
        if (person.CurrentRaid != null && person.CurrentRaid.Leader != person)
        {
            ChangeMode(new RaidMode(person.CurrentRaid.Leader.Container.HostEntity as Ship));
        } else
        {
            // The idle mode is built from the text "idle:" followed by the person's IdleMode, with
            // an empty context.
            ChangeMode(ControllerMode.ConstructFromString("idle:"+person.IdleMode, new Context()));
        }
    }

    public virtual void OnModeFinished(GoalCompletionStatus status)
    {
        // Clearing the mode first is required, since ChangeMode refuses to replace an active mode.
        CurrentMode = null;
        if (person.CurrentRaid != null && person.CurrentRaid.Leader != person)
        {
            Debug.Log("Going back to raid mode");
            ChangeMode(new RaidMode(person.CurrentRaid.Leader.Container.HostEntity as Ship));
        }
        else
        {

            // A failed mode drops the whole long-term goal; any other status moves on to the next
            // step.
            if (status != GoalCompletionStatus.Failed)
            {
                FollowNewGoal();
            }
            else
            {
                Goal = null;
            }
        }
    }

    public void FinishCurrentMode(GoalCompletionStatus status)
    {
        OnModeFinished(status);
    }
    
    public void Activate()
    {

        // When attached to a ship, the controller takes that ship's first passenger as its person.
        if (GetComponent<Ship>() != null)
        {
            person = GetComponent<Ship>().Passengers.Passengers[0];
        }
        // Copies the player controller's collider mask so AI vision uses the same layers.
        ConsidersColliders = PlayerController.Main.ConsidersColliders;
        LoadFromPerson();
    }

    public void BackgroundUpdate(float time)
    {
        // The timer runs down even while paused, so an upgrade can fire right after unpausing.
        UpgradeTimer -= time;
        IsInRaid = person.CurrentRaid != null;
        if (!Core.Main.Paused)
        {
            
            if (CurrentMode != null)
            {
                CurrentMode.UpdateMode(time);
            }
            else
            {

                // With no mode active, a pending goal takes priority over idling. This runs every
                // frame until some mode is installed.
                if (Goal != null)
                {
                    FollowNewGoal();
                }
                else
                {
                    GoToIdle();
                }
            }
            // Docked ships of persons not tagged "noncomm" get a basic repair every update.
            if (CheckIfShipped() && !person.Tags.Contains("noncomm") && (person.Container.HostEntity as Ship).OnBase != null)
            {
                (person.Container.HostEntity as Ship).OnBase.BasicRepair(person.Container.HostEntity as Ship);
                if (UpgradeTimer < 0f)
                {
                    // The int overload of Random.Range excludes the upper bound, giving 20 to 39.
                    UpgradeTimer = Random.Range(20, 40);
                    Upgrade();
                }
            }
        }
    }

    /// <summary>
    /// Checks each module of the current base. Equipment shops fill empty weapon and equipment slots
    /// or replace lower-tech items, and the harbour replaces the hull.
    /// </summary>
    public void Upgrade()
    {
        Ship sh = person.Container.HostEntity as Ship;
        foreach (var mod in sh.OnBase.Modules)
        {
            if (mod.Type == SpaceBaseModuleType.EquipmentShop)
            {
                var shop = mod.GetComponent<ModuleShopFunctionality>();
                List<EquipmentSlot> slots = new List<EquipmentSlot>();
                slots.AddRange(sh.WeaponSlots);
                slots.AddRange(sh.EquipmentSlots);
                foreach (EquipmentSlot es in slots)
                {
                    foreach (var it in shop.Items)
                    {
                        // Every shop item of the slot's type is checked in turn. Each check reads
                        // the slot's current content, so a later item is compared with whatever an
                        // earlier purchase left there.
                        if (it.ItemToSell.itemType == ItemType.Equipment && (it.ItemToSell as Equipment).Type == es.Type)
                        {
                            bool change = false;
                            if (es.localContainer.Items.Count == 0)
                            {
                                change = true;
                            }
                            else if ((it.ItemToSell as Equipment).TechLevel > (es.localContainer.Items[0] as Equipment).TechLevel) {
                                change = true;
                                // The installed lower-tech item is sold back first, at the shop's
                                // price for it.
                                shop.SellItem(new ShopItem(es.localContainer.Items[0],(int)shop.FormPrice(es.localContainer.Items[0], true)), es.localContainer, person, 1);
                            }
                            if (change)
                            {
                                // Money is raised by the item's price just before BuyItem.
                                person.Money += it.Price;
                                shop.BuyItem(it, es.localContainer, person, 1);
                                sh.OnLayoutChanged();
                            }
                        }
                    }
                }
            }
            if (mod.Type == SpaceBaseModuleType.Harbour)
            {
                var shop = mod.GetComponent<HullShopFunctionality>();
                foreach(var h in shop.Hulls)
                {
                    if (h.origHull.TechLevel > sh.HullBase.TechLevel)
                    {
                        bool valid = false;
                        // Person tags are split on "|". A hull qualifies if it shares any one tag
                        // with the person.
                        foreach (var tag in person.Tags.Split("|"))
                        {
                            if (h.origHull.Tags.Contains(tag))
                            {
                                valid = true;
                                break;
                            }
                        }
                        if (valid)
                        {
                            person.Money += h.Price;
                            shop.Buy(h, sh);
                            // At most one hull is bought per harbour visit: the first qualifying
                            // one in shop order.
                            break;
                        }
                    }
                }
            }
        }
    }

    public void Update()
    {
        if (CurrentMode != null)
        {
            InMode = CurrentMode.ToString();
        }
        
        // Destroys only this component. The rest of the method still runs this frame, but
        // CheckIfShipped is then false.
        if (person == null)
        {
            Destroy(this);
        }
        if (CheckIfShipped())
        {
            // Ships marked IsBackground are not updated from here.
            if (!person.Container.HostEntity.IsBackground)
            {
                BackgroundUpdate(Time.deltaTime);
            }
            // Claims the person again if another controller released it.
            if (person.controller == null)
            {
                person.controller = this;
            }
        }

    }

    private void Start()
    {
        if (person == null)
        {
            // Needs a Ship component with a passenger when no person was assigned before Start.
            person = GetComponent<Ship>().Passengers.Passengers[0];
        }
        person.controller = this;

        // Starts the polling coroutine by name, so it runs for the life of this component.
        StartCoroutine("LookingAround");
    }

    public void OnDrawGizmos()
    {
        // In the editor, draws the remaining travel path in red, from the ship to the first
        // waypoint and then between waypoints.
        if (CurrentMode is TravelMode)
        {
            
            Gizmos.color = Color.red;
            if ((CurrentMode as TravelMode).pointsToCover.Count > 0)
            {
                Gizmos.DrawLine((CurrentMode as TravelMode).pointsToCover[0], transform.position);

            }
            for (int i = 0; i < (CurrentMode as TravelMode).pointsToCover.Count - 1; i++)
            {
                Gizmos.DrawLine((CurrentMode as TravelMode).pointsToCover[i], (CurrentMode as TravelMode).pointsToCover[i+1]);
            }
        }
    }

    public void OnDestroy()
    {
        if (person != null)
        {
            // Releases the person so it no longer points to a destroyed controller.
            person.controller = null;
        }
        if (CurrentMode != null)
        {
            // An active mode is ended as Failed on destruction.
            CurrentMode.End(GoalCompletionStatus.Failed);
        }
        CurrentMode = null;
    }

    public override void React(DecisionNode node)
    {
        base.React(node);
        person.controller = this;
        var answer_emo = person.GenerateFromContext(node.context);
        var options = node.GetAvailableOptions(person);
        var weights = new List<float>();
        foreach (var opt in options)
        {
            // Each option's score is the person's preference plus random noise in [-1, 1], so
            // equal options do not always win the same way.
            weights.Add(person.GetPreferenceFromVector(node.emotion, opt.Emotion, answer_emo) + Random.Range(-1f, 1f));
        }
        // The search starts from 0, so if no weight is above zero the first option is chosen.
        // Example: weights [-0.2, 0.8, 0.5] pick index 1, while [-0.2, -0.5] pick index 0.
        float val = 0;
        int maxind = 0;
        for (int i = 0; i < weights.Count; i++)
        {
            if (weights[i] > val)
            {
                val = weights[i];
                maxind = i;
            }
        }
        options[maxind].Choose(person, node.asker, node.context);
    }

    public string GetAction()
    {
        return "(E) Chat";
    }

    public void Interact()
    {
        // Player interaction opens the person's OnChat dialog, starting from the player's person,
        // and answers it at once through React.
        React(DatabaseCollection.Main.treeBase.GetNodeFromID(person.OnChat).GetFirst(PlayerController.Main.person));
    }

    public float GetDistance()
    {
        // Fixed interaction range for the chat prompt.
        return 5;
    }
}
