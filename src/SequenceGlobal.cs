/*
 * Performs the one-time MoonSharp setup that sequences rely on, registering userdata types and
 * function-return helpers so scripts can work with game objects and Unity vectors.
 * Sequence.Initialize calls it the first time any sequence is built.
 */
using UnityEngine;
using MoonSharp.Interpreter;
using System.Collections.Generic;

public static class SequenceGlobal
{
    public static Script scr = new Script();
    static bool IsInitialized = false; 

    public static void Initialize(){
        if (!IsInitialized){
            //Register misc global classes.
            UserData.RegisterAssembly();
            // The flag is set ahead of the registrations below, and from then on every call
            // returns at once.
            IsInitialized = true;
            //Register function return types.
            ScriptHelper.RegisterSimpleFunc<Vector3>();
            ScriptHelper.RegisterSimpleFunc<Vector2>();
            ScriptHelper.RegisterSimpleFunc<bool>();
            ScriptHelper.RegisterSimpleFunc<float>();
            ScriptHelper.RegisterSimpleFunc<List<Vector2>>();
            ScriptHelper.RegisterSimpleFunc<List<Vector3>>();
            ScriptHelper.RegisterSimpleFunc<string>();
            ScriptHelper.RegisterSimpleFunc<List<string>>();
            ScriptHelper.RegisterSimpleFunc<Entity>();
            ScriptHelper.RegisterSimpleFunc<List<Entity>>();
            ScriptHelper.RegisterSimpleFunc<Person>();
            ScriptHelper.RegisterSimpleFunc<Item>();
            ScriptHelper.RegisterSimpleFunc<Quest>();
            ScriptHelper.RegisterSimpleFunc<SpaceBase>();
            ScriptHelper.RegisterSimpleFunc<List<SpaceBase>>();
            ScriptHelper.RegisterSimpleFunc<ItemCrate>();
            ScriptHelper.RegisterSimpleFunc<List<ItemCrate>>();
            ScriptHelper.RegisterSimpleFunc<Ship>();
            //Register void func
            ScriptHelper.RegisterSimpleAction();
            //Register types.
            UserData.RegisterType<Vector3>(InteropAccessMode.Default);
            // Registering these types with MoonSharp lets scripts read and call members of such
            // values when they are passed in as userdata.
            UserData.RegisterType<Vector2>(InteropAccessMode.Default);
            UserData.RegisterType<GameObject>(InteropAccessMode.Default);
            UserData.RegisterType<List<Vector3>>(InteropAccessMode.Default);
        }
    }
}
