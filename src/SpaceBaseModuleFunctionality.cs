using UnityEngine;

/// <summary>
/// Base for module roles; each overridable method does nothing unless a subclass overrides it.
/// </summary>
public class SpaceBaseModuleFunctionality : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Returns an empty string when there is nothing to save.
    /// </summary>
    public virtual string SaveFunctionality(string parent){
        return "";
    }

    public virtual void RestoreFunctionality(string filename){

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public virtual void Initialize(){

    }

    public virtual void OnInteract(){
        
    }

    public virtual void OnRefresh(){

    }
}
