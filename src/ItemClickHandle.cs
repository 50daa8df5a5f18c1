/*
 * Void delegate type that passes a GameObject and an integer type code.
 */
using UnityEngine;

public delegate void ItemClickHandle(GameObject go, int type);
