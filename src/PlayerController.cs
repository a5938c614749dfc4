/*
 * Drives the player's ship from Unity Input System actions in each LateUpdate, raycasts ahead of
 * the ship for interactables, and holds the player's quest lists. Quests live in two lists plus a
 * dictionary keyed by quest ID, which GetById and QuestCompleted read and which TakeQuest and
 * FillFromSerialization update together. Saving wraps the quests, the tracked quest index, every
 * technology template and the event manager state into a nested serializable class written as
 * JSON. Loading reverses that and then refreshes the quest indicator and the tech map. Station
 * conversations and periodic ticks are forwarded to every taken quest as requests.
 */
using System.Collections.Generic;
using UnityEngine;
using MoonSharp.Interpreter;
using UnityEngine.InputSystem;
using static UnityEngine.UI.GridLayoutGroup;

[MoonSharpUserData]
public class PlayerController : Controller
{
    protected static PlayerController _main;
    /// <summary>
    /// Lazily finds the scene's PlayerController on first access; Start also overwrites the cached
    /// reference with the instance that runs it.
    /// </summary>
    public static PlayerController Main { get
        {
            if (_main == null)
            {
                _main = FindObjectOfType<PlayerController>();
            }
            return _main;
        } }
    public float Smoothness = 0.99f;
    /// <summary>
    /// Rotation per frame is Core.MouseSensitivity times RotateSensitivity times the frame time
    /// times the Look action's horizontal value times RotSennsitivity, so both fields scale turning
    /// speed.
    /// </summary>
    public float RotateSensitivity;
    public float RotSennsitivity = 1f;
    /// <summary>
    /// Indexed by weapon slot; only slots 0 and 1 are written here, from Fire and Fire2, and
    /// Projectile reads the slot of a charging shot to know whether its trigger is still held.
    /// </summary>
    public bool[] HoldFire = new bool[4];
    /// <summary>
    /// Layers that the forward raycast in LateUpdate and Interact considers when looking for
    /// interactables.
    /// </summary>
    public LayerMask Interactables;
    public List<Quest> QuestsTaken = new List<Quest>();
    public List<Quest> QuestsCompleted = new List<Quest>();
    private float prevMouseX;

    /// <summary>
    /// Covers both taken and completed quests; entries stay after a quest is completed, which
    /// QuestCompleted relies on.
    /// </summary>
    public Dictionary<string, Quest> QuestDict = new Dictionary<string, Quest>();
    /// <summary>
    /// Index into QuestsTaken, -1 when nothing is tracked; TakeQuest points it at the newly added
    /// quest.
    /// </summary>
    public int CurrentQuest=-1; // Keep track of now tracked quest
    /// <summary>
    /// Plain data snapshot for JsonUtility; quests and technologies are stored as their own
    /// serialized strings so each can be rebuilt by its own parser.
    /// </summary>
    [System.Serializable]
    public class PlayerStateSerialization
    {
        public List<string> QuestsTaken = new List<string>();
        public List<string> QuestsCompleted = new List<string>();
        public List<string> EventDump = new List<string>();
        public List<string> TechDump = new List<string>();
        public int QuestTracked = -1;
        public PlayerStateSerialization()
        {

        }
        /// <summary>
        /// Captures the quests in list order, the tracked index, every technology template from the
        /// shared tech database and the event manager's own dump.
        /// </summary>
        public PlayerStateSerialization(PlayerController cont)
        {
            QuestsTaken = new List<string>();
            foreach (Quest q in cont.QuestsTaken)
            {
                QuestsTaken.Add(q.GetSerialization());
            }
            QuestsCompleted = new List<string>();
            foreach (Quest q in cont.QuestsCompleted)
            {
                QuestsCompleted.Add(q.GetSerialization());
            }

            QuestTracked = cont.CurrentQuest;
            TechDump = new List<string>();
            foreach (Technology t in DatabaseCollection.Main.techBase.Templates)
            {
                TechDump.Add(t.GetFileContent());
            }
            EventDump = EventManager.Main.GetSerialization();
        }
    }
    /// <summary>
    /// Rebuilds quests from their strings and appends them to whatever the lists already hold
    /// rather than replacing them. A null snapshot leaves the controller unchanged.
    /// </summary>
    public void FillFromSerialization(PlayerStateSerialization ser)
    {
        if (ser == null)
        {
            return;
        }
        foreach (string s in ser.QuestsTaken)
        {
            Quest q = new Quest(s);
            QuestsTaken.Add(q);
            // For taken quests the first copy registered under an ID keeps its dictionary entry.
            if (!QuestDict.ContainsKey(q.ID))
            {
                QuestDict.Add(q.ID, q);
            }
        }
        foreach (string s in ser.QuestsCompleted)
        {
            Quest q = new Quest(s);
            QuestsCompleted.Add(q);
            QuestDict.Add(q.ID, q);
        }
        // The tracked index is restored as saved, without checking it against the rebuilt list,
        // and the indicator is refreshed straight away to show it.
        CurrentQuest = ser.QuestTracked;
        CurrentQuestIndicator.Main.UpdateIndicator();
        Debug.Log("Loading events");
        EventManager.Main.LoadFromSerialization(ser.EventDump);
        foreach (string t in ser.TechDump)
        {
           
            // Each tech string is parsed once only to learn its ID, then overlaid onto the
            // existing database entry with FromJsonOverwrite, so the live object keeps its
            // identity and fields absent from the JSON keep their current values.
            Technology td = JsonUtility.FromJson<Technology>(t);
            Technology tech = DatabaseCollection.Main.techBase.GetTechFromID(td.ID);
            JsonUtility.FromJsonOverwrite(t, tech);

        }
        // The tech map is reloaded only after every technology has been overwritten.
        TechProgress.Main.ReloadTechMap();
    }

    public override string GetFileContent()
    {
       return JsonUtility.ToJson(new PlayerStateSerialization(this));
    }

    public override void LoadFromString(string s)
    {
        // The base loader runs first on the same string; the player-specific snapshot is then
        // parsed from it and applied.
        base.LoadFromString(s);
        var ser = JsonUtility.FromJson<PlayerStateSerialization>(s);
        
        FillFromSerialization(ser);
        
    }
    public void Start()
    {
        _main = this;
    }
    /// <summary>
    /// An unknown ID yields null from GetById, so the answer is false unless the completed list
    /// holds a null.
    /// </summary>
    public bool QuestCompleted(string ID)
    {
        Quest q = GetById(ID);
        return QuestsCompleted.Contains(q);
    }
    public Quest GetById(string ID)
    {
        if (QuestDict.ContainsKey(ID))
        {
            return QuestDict[ID];
        }
        return null;
    }
    /// <summary>
    /// Re-taking a completed quest removes the old instance from QuestsCompleted, replaces the
    /// dictionary entry and tracks the new quest. The removal must come before the dictionary
    /// update, because afterwards GetById would return the new instance instead of the completed
    /// one. The quest is appended even if already taken.
    /// </summary>
    public void TakeQuest(Quest qst)
    {
        QuestsTaken.Add(qst);
        if (QuestCompleted(qst.ID)){
            QuestsCompleted.Remove(GetById(qst.ID));
        }
        if (!QuestDict.ContainsKey(qst.ID))
        {
            QuestDict.Add(qst.ID, qst);
        }
        else
        {
            QuestDict[qst.ID] = qst;
        }
        // Example: with two quests already taken, the new one lands at index 2 and becomes the
        // tracked quest.
        CurrentQuest = QuestsTaken.Count - 1;
        CurrentQuestIndicator.Main.UpdateIndicator();
    }
    public void Repair()
    {
        // When the checks pass, the base the ship is on repairs that ship.
        if (CheckIfShipped() && (person.Container.HostEntity as Ship).OnBase!=null)
        {
            (person.Container.HostEntity as Ship).OnBase.BasicRepair((person.Container.HostEntity as Ship));
        }
    }
    public void LateUpdate()
    {
        // Everything but menu navigation and scaling is skipped while paused.
        if (!Core.Main.Paused)
        {
            // Counts down from 10 and is never reset, so quests are ticked on every unpaused frame
            // from the eleventh onward.
            questTick--;
            if (questTick < 0)
            {
                QuestTick();
                
            }
            // Interact fires only once this has dropped below zero; it counts down only in
            // unpaused frames.
            interactCooldown -= Time.deltaTime;
            if (CheckIfShipped())
            {
                if (person != null)
                {
                    // Reassigned each frame so the person's controller points back at this
                    // component.
                    person.controller = this;
                }
                Vector2 movement = GetComponent<UnityEngine.InputSystem.PlayerInput>().actions["Move"].ReadValue<Vector2>();
                Move(movement);
                float rot = GetComponent<UnityEngine.InputSystem.PlayerInput>().actions["Look"].ReadValue<Vector2>().x;
                
                
                    // Example: MouseSensitivity 1, RotateSensitivity 100, RotSennsitivity 1, Look
                    // x of 2 at 0.02 s per frame gives Rotate(4).
                    Rotate(Core.MouseSensitivity * RotateSensitivity * Time.deltaTime * (rot * RotSennsitivity));
                
                // Holding Fire keeps calling Shoot and marks slot 0 as held, which lets a charging
                // projectile keep gaining damage; releasing clears the flag.
                if (GetComponent<UnityEngine.InputSystem.PlayerInput>().actions["Fire"].ReadValue<float>()>0)
                {
                    Shoot(0);
                    HoldFire[0] = true;
                }
                else
                {
                    HoldFire[0] = false;
                }
                if (GetComponent<UnityEngine.InputSystem.PlayerInput>().actions["Fire2"].ReadValue<float>() > 0)
                {
                    Shoot(1);
                    HoldFire[1] = true;
                }
                else
                {
                    HoldFire[1] = false;
                }
                if (GetComponent<UnityEngine.InputSystem.PlayerInput>().actions["Repair"].ReadValue<float>() > 0)
                {
                    Repair();
                }
                // Same 8-unit raycast along the ship's up direction as Interact, used here only to
                // show or hide the prompt, and the prompt is hidden while a joystick menu is open.
                // When the first hit has no Interactable, the prompt is left as it was.
                Ship s = person.Container.HostEntity as Ship;
                List<RaycastHit2D> hits = new List<RaycastHit2D>();
                ContactFilter2D filter = new ContactFilter2D();
                filter.SetLayerMask(Interactables);
                
                if (Physics2D.Raycast(s.transform.position, s.transform.up, filter, hits, 8) > 0 && JoystickControlledMenu.OpenMenu==null)
                {
                    
                    
                    // Only the first entry of the hit list is considered.
                    if (hits[0].collider.GetComponentInParent<Interactable>() != null)
                    {
                        InterfaceCore.Main.ShowInteractable(hits[0].collider.GetComponentInParent<Interactable>());
                        
                    }
                    else if (hits[0].collider.GetComponent<Interactable>() != null)
                    {
                        if (hits[0].collider.GetComponent<Interactable>().GetDistance() > 0)
                        {
                            InterfaceCore.Main.ShowInteractable(hits[0].collider.GetComponent<Interactable>());
                        }
                    }
                }
                else
                {
                    InterfaceCore.Main.HideInteractable();
                }
                
            }
        }
        // Sent every frame, paused or not, so menus can still be navigated and scaled while the
        // game is paused.
        InterfaceCore.Main.SendInput(GetComponent<UnityEngine.InputSystem.PlayerInput>().actions["NavigateMenu"].ReadValue<Vector2>());
        InterfaceCore.Main.SendScale(GetComponent<UnityEngine.InputSystem.PlayerInput>().actions["TabMenuScale"].ReadValue<Vector2>());
    }
    
    /// <summary>
    /// Input callback that acts only in the performed phase and rolls toward the direction
    /// currently held on Move.
    /// </summary>
    public void TryRoll(InputAction.CallbackContext context)
    {
        if (!context.performed)
        {
            return;
        }
        Vector2 movement = GetComponent<UnityEngine.InputSystem.PlayerInput>().actions["Move"].ReadValue<Vector2>();
        Roll(movement);
    }

    float interactCooldown = 0;
    /// <summary>
    /// Performed-phase callback that triggers the interactable ahead of the ship, at most once per
    /// 0.1 s. The cooldown restarts even when nothing was hit or a menu was open.
    /// </summary>
    public void Interact(InputAction.CallbackContext context)
    {
        if (!context.performed)
        {
            return;
        }
        if (interactCooldown < 0)
        {
            if (CheckIfShipped()&&JoystickControlledMenu.OpenMenu==null)
            {
                Ship s = person.Container.HostEntity as Ship;
                List<RaycastHit2D> hits = new List<RaycastHit2D>();
                ContactFilter2D filter = new ContactFilter2D();
                filter.SetLayerMask(Interactables);
                if (Physics2D.Raycast(s.transform.position, s.transform.up, filter, hits, 8) > 0)
                {
                    if (hits[0].collider.GetComponentInParent<Interactable>() != null)
                    {
                        hits[0].collider.GetComponentInParent<Interactable>().Interact();
                    }
                    else if (hits[0].collider.GetComponent<Interactable>() != null)
                    {
                        if (hits[0].collider.GetComponent<Interactable>().GetDistance() > 0)
                        {
                            hits[0].collider.GetComponent<Interactable>().Interact();
                        }
                    }
                }
            }
            interactCooldown = 0.1f;
        }


    }
    /// <summary>
    /// Besides the base reaction, it opens the node view window so the player picks the answer,
    /// whereas StationController picks one itself.
    /// </summary>
    public override void React(DecisionNode node)
    {
        base.React(node);

        InterfaceCore.Main.ShowNodeViewWindow(node);
        
    }
    /// <summary>
    /// When the player belongs to a raid, the attacker is passed to it so the raid's AI members
    /// turn on that attacker.
    /// </summary>
    public override void OnAttack(float dmg, Entity attacker)
    {
        base.OnAttack(dmg, attacker);

        if (person.CurrentRaid != null)
        {
            person.CurrentRaid.Attack(attacker);
        }
    }
    public void InterruptWithNode(DecisionNode node)
    {

    }
    public void Communicate()
    {

        person.controller = this;
        // Starts a chat by giving the first ArtificialController found in the scene the node that
        // GetFirst returns for this person from the tree with ID "Chat".
        FindObjectOfType<ArtificialController>().React(DatabaseCollection.Main.treeBase.GetNodeFromID("Chat").GetFirst(person));
       


    }
    int questTick = 10;
    public void QuestTick()
    {
        // Iterates over a copy so a quest may add or remove entries in QuestsTaken while it
        // handles the request.
        foreach (Quest q in QuestsTaken.ToArray())
        {
            q.Request(new QuestTick());
        }
    }
    public void OnStationCommunicate(SpaceBase bs)
    {
        // Also uses a copy, and each quest receives a TalkToStationRequest that names the base.
        foreach (Quest q in QuestsTaken.ToArray())
        {
            q.Request(new TalkToStationRequest(bs));
        }
    }
}
