using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Carries a list of values on a GameObject, for code that finds the object later (a skill's hero,
/// skill data and targets riding on its effect).
/// </summary>
public class CommonDataHost : MonoBehaviour
{
    public List<object> mList = new List<object>();
}
