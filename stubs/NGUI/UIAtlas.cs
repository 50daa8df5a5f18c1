// Stand-in of NGUI's UIAtlas: holds the list of named sprites of an atlas (empty for missing art).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
    /// <summary>One sprite of the atlas, known by name.</summary>
    [System.Serializable]
    public class Sprite
    {
        public string name = "";
    }

    public List<Sprite> spriteList = new List<Sprite>();
}
