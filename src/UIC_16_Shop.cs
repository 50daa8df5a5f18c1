using UnityEngine;
/// <summary>
/// Shop screen that only inherits UIC behaviour and adds none of its own.
/// </summary>
public class UIC_16_Shop : UIC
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
