/*
 * Void delegate type that passes an integer type and a bool flag.
 */
using UnityEngine;

public delegate void QueryActivityPromptInfoDelegate(int type, bool flag);
