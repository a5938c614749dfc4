using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds scene objects as the Unity scene would hold them: GameObjects with the game's
/// components, their inspector fields, and UI events wired to the game's handlers.
/// </summary>
public static class Ui
{
    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static GameObject UiObj(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.layer = 5;
        go.SetActive(active);
        return go;
    }

    public static Canvas Canvas(string name, Transform parent = null, bool active = true)
    {
        return UiObj(name, parent, active).AddComponent<Canvas>();
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        Text t = UiObj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(string name, Transform parent, bool active = true)
    {
        return UiObj(name, parent, active).AddComponent<Image>();
    }

    /// <summary>A button whose click calls target.method (with an optional fixed argument), as wired in the inspector.</summary>
    public static Button Button(string name, Transform parent, UnityEngine.Object target = null, string method = null, object argument = null, string label = null)
    {
        GameObject go = UiObj(name, parent);
        go.AddComponent<Image>();
        Button b = go.AddComponent<Button>();
        if (target != null) b.onClick.AddPersistentListener(target, method, argument);
        Text(name + "Label", go.transform, label ?? name);
        return b;
    }

    public static InputField Input(string name, Transform parent, string text = "")
    {
        GameObject go = UiObj(name, parent);
        go.AddComponent<Image>();
        InputField f = go.AddComponent<InputField>();
        f.textComponent = Text(name + "Text", go.transform);
        f.text = text;
        return f;
    }

    public static Slider Slider(string name, Transform parent, float min, float max, float value)
    {
        Slider s = UiObj(name, parent).AddComponent<Slider>();
        s.minValue = min; s.maxValue = max; s.value = value;
        return s;
    }

    public static Toggle Toggle(string name, Transform parent, bool on = false)
    {
        Toggle t = UiObj(name, parent).AddComponent<Toggle>();
        t.isOn = on;
        return t;
    }

    public static Dropdown Dropdown(string name, Transform parent)
    {
        return UiObj(name, parent).AddComponent<Dropdown>();
    }

    public static RectTransform Rt(Component c) { return (RectTransform)c.transform; }

    public static RectTransform Rt(GameObject go) { return (RectTransform)go.transform; }

    /// <summary>A screen-space canvas whose rect covers the screen, centred on it as in Unity (UI positions are in pixels).</summary>
    public static Canvas ScreenCanvas(string name, bool active = true)
    {
        Canvas c = Canvas(name, null, active);
        RectTransform rt = Rt(c);
        rt.sizeDelta = new Vector2(Screen.width, Screen.height);
        rt.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        return c;
    }

    /// <summary>A UI object of the given size at the given local position.</summary>
    public static GameObject Area(string name, Transform parent, Vector2 size, Vector3 localPos, bool active = true)
    {
        GameObject go = UiObj(name, parent, active);
        Rt(go).sizeDelta = size;
        go.transform.localPosition = localPos;
        return go;
    }

    /// <summary>A blank placeholder sprite (missing art).</summary>
    public static Sprite Blank
    {
        get
        {
            if (s_Blank == null) s_Blank = UnityEngine.Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
            return s_Blank;
        }
    }
    static Sprite s_Blank;
}
