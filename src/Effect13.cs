/*
 * Holds two event name constants and a public integer type field, with no behaviour.
 */
using UnityEngine;

public class Effect13 : ClientEventDispatcher
{
    public const string Event_13_0 = "Event_13_0";
    public const string Event_13_1 = "Event_13_1";

    public int type;

    public Effect13()

    {

    }
    
}
