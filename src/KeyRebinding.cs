/*
 * Rebinds one binding of an input action to the next key pressed and stores the result in
 * PlayerPrefs. Start reapplies any saved override and shows the binding. Listen starts the rebind,
 * and RebindCompleted saves the new path and enables the action again.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.UI;
using UnityEngine.UI;

public class KeyRebinding : MonoBehaviour
{
    [SerializeField]
    InputAction action;

    [SerializeField]
    InputActionReference ass;

    [SerializeField]
    int bindingIndex;

    public Button rebindButton;
    public Text Label;

    InputActionRebindingExtensions.RebindingOperation rebindOperation;

    public void Listen()
    {
        Label.text = "...";
        // The Input System needs the action disabled during an interactive rebind; RebindCompleted
        // enables it again.
        ass.action.Disable();

        rebindOperation = ass.action.PerformInteractiveRebinding(bindingIndex);
        rebindOperation.WithTargetBinding(bindingIndex);
        // Gamepad controls are excluded. After a match, the operation waits 0.1 seconds for a
        // better match before it completes.
        rebindOperation.WithControlsExcluding("<Gamepad>");
        rebindOperation.OnMatchWaitForAnother(0.1f);
        rebindOperation.OnComplete(operation => { RebindCompleted(); });

        rebindOperation.Start();
    }

    void RebindCompleted()
    {
        rebindOperation.Dispose();
        Label.text = ass.action.bindings[bindingIndex].ToDisplayString();

        // The key joins the action name and index, e.g. action "Jump" with index 1 gives
        // "Binding_Jump1", the same key Start reads.
        PlayerPrefs.SetString("Binding_" + ass.action.name + bindingIndex.ToString(), ass.action.bindings[bindingIndex].overridePath);
        
        ass.action.Enable();
    }

    public void Start()
    {
        if (PlayerPrefs.HasKey("Binding_" + ass.action.name + bindingIndex.ToString())) 
            ass.action.ApplyBindingOverride(bindingIndex, PlayerPrefs.GetString("Binding_" + ass.action.name + bindingIndex.ToString()));

        Label.text = ass.action.bindings[bindingIndex].ToDisplayString();
    }

    private void Update()
    {
        
    }
}
