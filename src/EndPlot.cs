/*
 * Void delegate type whose handlers receive a single integer, plotId.
 */
using UnityEngine;

public delegate void EndPlot(int plotId);
