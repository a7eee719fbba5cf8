/*
 * Static helpers that create named GameObjects and attach the parts a scene builder needs: text
 * labels, buttons wired to a callback, collider-and-renderer objects, audio sources and arrays of
 * numbered sprites. Every helper starts from Obj, so each object it returns is already parented
 * and placed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

// What the scene builders share: plain objects with placeholder art, as a Unity scene holds them.
static class Build
{
    public static GameObject Obj(string name, Transform parent = null, Vector3 position = default)
    {
        var go = new GameObject(name);
        // The object is parented before localPosition is set, so the position is relative to the
        // parent. A null parent leaves the object at the root.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        return go;
    }

    public static GameObject Inactive(string name, Transform parent = null, Vector3 position = default)
    {
        var go = Obj(name, parent, position);
        go.SetActive(false);
        return go;
    }

    public static GameObject Label(string name, Transform parent, string text = "")
    {
        var go = Obj(name, parent);
        go.AddComponent<Text>().text = text;
        return go;
    }

    public static GameObject Button(string name, Transform parent, Action onClick)
    {
        // The button's label shows the button's own name as its text.
        var go = Label(name, parent, name);
        go.AddComponent<Button>().onClick.AddListener(() => onClick());
        return go;
    }

    // A world object with a collider and a plain renderer, as a tappable thing of the scene.
    public static GameObject Thing(string name, Transform parent, Vector3 position)
    {
        var go = Obj(name, parent, position);
        go.AddComponent<BoxCollider>();
        go.AddComponent<Renderer>().sharedMaterial = new Material(name);
        return go;
    }

    public static AudioSource Audio(GameObject go, string clip)
    {
        var a = go.AddComponent<AudioSource>();
        a.clip = new AudioClip(clip);
        return a;
    }

    public static Sprite[] Sprites(string name, int count)
    {
        var sprites = new Sprite[count];
        // Sprite names run from name+0 to name+(count-1). For example, Sprites("combo ", 10) gives
        // "combo 0" through "combo 9".
        for (int i = 0; i < count; i++) sprites[i] = new Sprite(name + i);
        return sprites;
    }
}
