/*
 * Parameterless void delegate type whose handlers get no arguments or results.
 */
using UnityEngine;

public delegate void MailBoxFullDelegate();
