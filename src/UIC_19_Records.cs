using UnityEngine;
/// <summary>
/// Records screen that only inherits UIC behaviour and adds none of its own.
/// </summary>
public class UIC_19_Records : UIC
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
