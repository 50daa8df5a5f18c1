/*
 * Void delegate type that passes two flags, state and zWrite, to its handlers.
 */
using UnityEngine;

public delegate void HighlightingEventHandler(bool state, bool zWrite);
