/*
 * Registers MoonSharp converters so that a Lua function passed where C# expects a Func or Action
 * of the given types becomes a delegate that calls that function. Func wrappers convert the
 * script's return value with ToObject to the declared result type, and Action wrappers discard it.
 * The converters go into Script.GlobalOptions, so they apply to every script.
 */
using MoonSharp.Interpreter;
using System;
using UnityEngine;

public static class ScriptHelper
{
    public static void RegisterSimpleFunc<T>()
    {
        Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.Function, typeof(Func<T>), v =>
        {
            var func = v.Function;
            // The function is captured once here, and each later invocation of the delegate calls
            // it again.
            return new Func<T>(() => func.Call().ToObject<T>());
        });
    }

    public static void RegisterSimpleFunc<T1, TResult>()
    {
        Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.Function, typeof(Func<T1, TResult>), v =>
        {
            var function = v.Function;
            return new Func<T1, TResult>(p1 => function.Call(p1).ToObject<TResult>());
        });
    }

    public static void RegisterSimpleAction<T>()
    {
        Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.Function, typeof(Action<T>), v =>
        {
            var function = v.Function;
            return new Action<T>(p => function.Call(p));
        });
    }

    public static void RegisterSimpleAction()
    {
        Script.GlobalOptions.CustomConverters.SetScriptToClrCustomConversion(DataType.Function, typeof(Action), v =>
        {
            var function = v.Function;
            return new Action(() => function.Call());
        });
    }
}
