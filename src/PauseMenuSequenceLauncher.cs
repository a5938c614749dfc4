using TMPro;
using UnityEngine;

/// <summary>
/// Runs the sequence text typed in the pause menu as a dynamic sequence, with a fresh context and
/// the player's person.
/// </summary>
public class PauseMenuSequenceLauncher : MonoBehaviour
{
    public TMP_InputField SequenceText;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ActivateSequence()
    {
        SequenceFactory.DynamicSequence(SequenceText.text, new Context(), PlayerController.Main.person).Launch();
    }
}
