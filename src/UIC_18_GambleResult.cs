using UnityEngine;
/// <summary>
/// Gamble result screen that only inherits UIC behaviour and adds none of its own.
/// </summary>
public class UIC_18_GambleResult : UIC
{
    //===============UIC===============

    //===============View==============

    //===============Logic==============

    //===============System==============

    //==================================MonoBehaviour========================

    //===========UIC==========

    //===============NotifyOnClick=============

    //============Outer Link================
}
