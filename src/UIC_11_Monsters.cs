/*
 * Screen controller that adds no members to its UIC base.
 */
using UnityEngine;

public class UIC_11_Monsters : UIC
{
}
