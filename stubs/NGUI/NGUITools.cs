// Stand-in of NGUI's NGUITools: adding children, activating, destroying; sounds are not played.
using UnityEngine;

public static class NGUITools
{
    /// <summary>Nothing is heard: returns no audio source.</summary>
    public static AudioSource PlaySound(AudioClip clip, float volume = 1f, float pitch = 1f)
    {
        return null;
    }

    /// <summary>A new empty object under parent: local position zero, no rotation, scale one, the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent)
    {
        return Attach(parent, new GameObject());
    }

    /// <summary>A copy of prefab under parent: local position zero, no rotation, scale one, the parent's layer.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        return Attach(parent, (GameObject)Object.Instantiate(prefab));
    }

    static GameObject Attach(GameObject parent, GameObject go)
    {
        if (parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    /// <summary>Destroys the object; a GameObject leaves its parent at once, as in NGUI.</summary>
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        GameObject go = obj as GameObject;
        if (go != null) go.transform.parent = null;
        Object.Destroy(obj);
    }

    /// <summary>The first T on the object or one of its parents; never adds one.</summary>
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
        {
            T comp = Existing<T>(t.gameObject);
            if (comp != null) return comp;
        }
        return null;
    }

    /// <summary>The T the object already has, or null (GetComponent on a placeholder would add one).</summary>
    internal static T Existing<T>(GameObject go) where T : Component
    {
        T[] all = go.GetComponents<T>();
        return all.Length > 0 ? all[0] : null;
    }
}
