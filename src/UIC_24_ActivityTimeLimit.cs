using UnityEngine;
/// <summary>
/// Time-limited activity screen that only inherits UIC behaviour and adds none of its own.
/// </summary>
public class UIC_24_ActivityTimeLimit : UIC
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
