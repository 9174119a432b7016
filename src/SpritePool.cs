/*
 * Indexes the inspector's sprites by name once in Awake and lets callers fetch one by a path whose
 * last backslash-separated part is the name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpritePool : MonoBehaviour
{
    private static SpritePool _instance = null;
    public Sprite[] Sprites;
    IDictionary<string, Sprite> pool = new Dictionary<string, Sprite>(183);

    public static SpritePool Instance
    {
        get
        {
            return _instance;
        }
    }

    

    void Awake()
    {
        if (_instance)
        {
            return;
        }
        _instance = this;
        foreach (Sprite item in Sprites)
        {
            // Two sprites with the same name make Add throw.
            pool.Add(item.name, item);
        }
    }

    public Sprite GetSprite(string path)
    {
        // "Icons\cat" yields "cat"; with no backslash LastIndexOf gives -1, so the whole string is
        // used.
        var startIndex = path.LastIndexOf('\\') + 1;
        string spriteName = path.Substring(startIndex);
        if (pool.ContainsKey(spriteName))
        {
            return pool[spriteName];
        }
        else
        {
            Debug.Log("Error!!!");
            return null;
        }
    }
}
