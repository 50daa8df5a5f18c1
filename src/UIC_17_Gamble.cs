using UnityEngine;
/// <summary>
/// Gamble screen that only inherits UIC behaviour and adds none of its own.
/// </summary>
public class UIC_17_Gamble : UIC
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
