using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Small helpers that build objects the way the scenes hold them.</summary>
public static class Make
{
    /// <summary>A new object under parent; inactive ones let the caller set fields before Awake.</summary>
    public static GameObject Object(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        return go;
    }

    public static T Add<T>(string name, Transform parent = null) where T : Component
    {
        return Object(name, parent).AddComponent<T>();
    }

    public static Canvas Canvas(string name, int order = 0)
    {
        var canvas = Add<Canvas>(name);
        canvas.sortingOrder = order;
        return canvas;
    }

    public static Text Text(string name, Transform parent, string text = "")
    {
        var label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>A button wired as the scene's persistent onClick listener would be.</summary>
    public static Button Button(string name, Transform parent, string label = null, Action onClick = null)
    {
        var button = Add<Image>(name, parent).gameObject.AddComponent<Button>();
        if (label != null)
        {
            Text("Text", button.transform, label);
        }
        if (onClick != null)
        {
            button.onClick.AddListener(() => onClick());
        }
        return button;
    }
}
