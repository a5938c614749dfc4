/*
 * A dialogue panel for a decision node. Initialize shows the node's text, the asker and one slot
 * per option the player may pick, and aims the game camera at the asker when the asker is shipped.
 * The four joystick face buttons map to slots 0 to 3 through ChooseOption, which recomputes the
 * available options and applies the chosen one. OnOpen and OnClose move the panel on and off
 * screen by position instead of deactivating it, and both signal InterfaceCore.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.UI;

public class NodeView: JoystickControlledMenu
{
    public DecisionNode TargetNode;
    public Text Description;
    public Text AskerInfo;
    public Image AskerIcon;
    public GameObject[] options;

    public bool ToBeClosed = false;

    public Vector3 offset;

    public void Initialize(DecisionNode node)
    {
        // Name and portrait are set only when the asker is someone other than the player;
        // otherwise the fields keep what an earlier node left in them.
        if (node.asker != null && node.asker != PlayerController.Main.person)
        {
            AskerInfo.text = node.asker.Name;
            AskerIcon.sprite = DatabaseCollection.Main.graphics.GetSprite(node.asker.Portrait);
        }
        
        ToBeClosed = false;
        TargetNode = node;
        Description.text = TextParser.FormatWithRespectToContext(node.Description, node.context);
        // Only the options whose conditions the player meets are shown. Option slots beyond them
        // are hidden; options beyond the slot count are never shown.
        var available = node.GetAvailableOptions(PlayerController.Main.person);
        for(int i = 0; i < options.Length; i++)
        {
            if (i < available.Count)
            {
                options[i].SetActive(true);
                options[i].GetComponentInChildren<Text>().text = TextParser.FormatWithRespectToContext(available[i].Description, node.context);
            }
            else
            {
                options[i].SetActive(false);
            }
        }

        // The asker's controller must report it is shipped before its Container's host entity is
        // used as the camera target.
        if (node.asker != null && node.asker.controller != null && node.asker.controller.CheckIfShipped())
        {
            GameCamera.Main.SetTarget(node.asker.Container.HostEntity.gameObject);
        }
    }

    public void ChooseOption (int i)
    {
        // Options are recomputed instead of cached, so index i names the shown slot only while the
        // player's state is unchanged since Initialize.
        var available = TargetNode.GetAvailableOptions(PlayerController.Main.person);
        if (i < available.Count)
        {
            // The option is applied only while the player is shipped, but ButtonChoiceMade is
            // signalled for any index within range.
            if (PlayerController.Main.CheckIfShipped())
            {
                available[i].Choose(PlayerController.Main.person, TargetNode.asker, TargetNode.context);
            }
            InterfaceCore.Main.ButtonChoiceMade();
        }
    }

    /// <summary>
    /// An index past the available count makes ChooseOption do nothing, so only the base handler
    /// runs.
    /// </summary>
    public override void SendButtonEast()
    {
        ChooseOption(0);
        base.SendButtonEast();
    }

    public override void SendButtonSouth()
    {
        ChooseOption(1);
        base.SendButtonSouth();
    }

    public override void SendButtonWest()
    {
        ChooseOption(2);
        base.SendButtonWest();
    }

    public override void SendButtonNorth()
    {
        ChooseOption(3);
        base.SendButtonNorth();
    }

    public void Update()
    {
    }

    public override void OnOpen()
    {
        base.OnOpen();
        // The panel sits at offset from its parent's origin while open.
        GetComponent<RectTransform>().localPosition = Vector3.zero + offset;
        UnityEngine.Debug.Log((Screen.height - 768).ToString());
        InterfaceCore.Main.ButtonOpenDialog();
    }

    public override void OnClose()
    {
        base.OnClose();
        // Moving the panel 10000 units up takes it off screen. Clearing Targ releases the camera
        // from the asker.
        GetComponent<RectTransform>().localPosition = Vector3.up * 10000;
        GameCamera.Main.Targ = null;
        InterfaceCore.Main.ButtonOpenDialog();
    }

}
