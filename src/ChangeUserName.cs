using UnityEngine;

/// <summary>
/// Name-change component of the first-battle tutorial scene (UG_Fight.CUN). Nothing in the
/// tutorial calls into it.
/// </summary>
public class ChangeUserName : MonoBehaviour
{
}
