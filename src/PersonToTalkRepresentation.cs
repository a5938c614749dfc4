using UnityEngine;
using UnityEngine.UI;

public class PersonToTalkRepresentation : MonoBehaviour
{
    public Person targ;
    public PersonAroundList view;
    public int AssociatedIndex;

    public Text Label;

    public void Initialize(Person targ)
    {
        Label.text = targ.Name;
        this.targ = targ;
        
        
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Button handler; selects this row by its list index and plays the selection feedback.
    /// </summary>
    public void ChooseThis()
    {
        view.Select(AssociatedIndex);
        InterfaceCore.Main.ButtonSelection();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
