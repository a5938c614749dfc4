using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoonSharp.Interpreter;

/// <summary>
/// A Lua script run with MoonSharp. Context values become script globals before the run, and the
/// script's globals are copied back into the context afterwards.
/// </summary>
public class Sequence{
    public string ID;
    public Context context; //World-agnostic context, for global variables.
    public Person Launcher;
    public string ScrText;
    private Script script; //Script holder.
    /// <summary>
    /// Static, so SequenceGlobal.Initialize runs once per process for all sequences.
    /// </summary>
    public static bool GlobalInit = false; //Glocbal values initialized.

    public Sequence(SequenceTemplate template, Context cont, Person Launcher){
        context = cont;
        ID = template.ID;
        ScrText = template.Scr;
        this.Launcher = Launcher;
        Initialize();
    }
    public Sequence(){
        
    }


    /// <summary>
    /// Each sequence gets a fresh Script, so globals never leak between sequences.
    /// </summary>
    public void Initialize(){
        if (!GlobalInit){
            SequenceGlobal.Initialize();
            GlobalInit = true;
        }
        script = new Script();
        LuaFunctions.LoadStandardFunctionsIntoScript(script);
        FeedContext();
    }

    /// <summary>
    /// After running, every global that is not a function, table or the MoonSharp marker value is
    /// written back into the context. Numbers are stored as float.
    /// </summary>
    public void Launch(){
        script.DoString(ScrText);
        foreach(TablePair pair in script.Globals.Pairs){
            // Filters by the type name that ToString produces. A userdata of those types would be
            // skipped in the same way. A nil global (a null Launcher stays listed) is skipped too.
            if (pair.Value.IsNil() || pair.Value.ToObject().ToString() == "MoonSharp.Interpreter.CallbackFunction" || pair.Value.ToObject().ToString() == "MoonSharp.Interpreter.Closure" || pair.Value.ToObject().ToString() == "MoonSharp.Interpreter.Table" || pair.Value.ToObject().ToString() == "MoonSharp " + Script.VERSION) continue;

            
            //Could be an entity, a sprite, depending on what we save we might need to special case here.
            if (pair.Value.ToString() == "(UserData)"){
                context.SetObject(pair.Key.String, pair.Value.ToObject());
            }
            else if (pair.Value.CastToNumber() != null){
                // MoonSharp numbers are doubles. The cast to float can lose precision on large
                // values.
                context.SetObject(pair.Key.String, (float)(pair.Value.CastToNumber().Value));
            }
            else{
                context.SetObject(pair.Key.String, pair.Value.ToObject());
            }
        }
    }

    public void FeedContext(){
        // Launcher is set first, so a context key named "Launcher" overwrites it.
        script.Globals["Launcher"] = Launcher;
        if (context != null){
            foreach (KeyValuePair<string, object> kVP in context.ContextDict){
                script.Globals[kVP.Key] = kVP.Value;
            }
        }
        else{
            Debug.LogWarning("CONTEXT WAS NULL! for sequence " + ID);
        }
    }
}
