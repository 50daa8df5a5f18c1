/*
 * Buff subclass whose timed entry passes straight through to Buff's behaviour.
 */
using UnityEngine;

public class SuperBuff : Buff {

    public override void EnterStateForTime(float lastTime, int state, int random)
    {
        base.EnterStateForTime(lastTime, state, random);
    }
}
