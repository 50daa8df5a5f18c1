/*
 * Sweeps a hit across a 4-by-7 block of tiles row by row, from row 3 up to row 0. After a fixed
 * 0.3 second wait, it fills the parameter's tileList with the seven "row_col" keys of one row and
 * raises Event_14. It then waits 0.1 seconds before each following row, so the four events fall at
 * 0.3, 0.4, 0.5 and 0.6 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Effect14 : ClientEventDispatcher
{
    public const string Event_14 = "Event_14";

    private EffectParam14 mEzp;

    public Effect14()

    {

    }

    public void SetEffectInfo(EffectParam14 ezp)
    {
        mEzp = ezp;
        StartCoroutine(DisPatchHurtType14());
    }

    private IEnumerator DisPatchHurtType14()
    {
        yield return new WaitForSeconds(0.3f);
        // One list instance is reused for every row: it is cleared and refilled each time, so a
        // listener that keeps the reference after handling the event will see it change to later
        // rows.
        List<string> tileList = new List<string>();
        tileList.Add(3 + "_" + 0);
        tileList.Add(3 + "_" + 1);
        tileList.Add(3 + "_" + 2);
        tileList.Add(3 + "_" + 3);
        tileList.Add(3 + "_" + 4);
        tileList.Add(3 + "_" + 5);
        tileList.Add(3 + "_" + 6);
        ClientEventArgs disCa = new ClientEventArgs();
        mEzp.tileList = tileList;
        disCa.data = mEzp;
        DispatchEvent(Event_14, disCa);
        yield return new WaitForSeconds(0.1f);

        tileList.Clear();
        tileList.Add(2 + "_" + 0);
        tileList.Add(2 + "_" + 1);
        tileList.Add(2 + "_" + 2);
        tileList.Add(2 + "_" + 3);
        tileList.Add(2 + "_" + 4);
        tileList.Add(2 + "_" + 5);
        tileList.Add(2 + "_" + 6);
        // A fresh event args object is made per row, but each one carries the same parameter
        // object.
        disCa = new ClientEventArgs();
        mEzp.tileList = tileList;
        disCa.data = mEzp;
        DispatchEvent(Event_14, disCa);
        yield return new WaitForSeconds(0.1f);

        tileList.Clear();
        tileList.Add(1 + "_" + 0);
        tileList.Add(1 + "_" + 1);
        tileList.Add(1 + "_" + 2);
        tileList.Add(1 + "_" + 3);
        tileList.Add(1 + "_" + 4);
        tileList.Add(1 + "_" + 5);
        tileList.Add(1 + "_" + 6);
        disCa = new ClientEventArgs();
        mEzp.tileList = tileList;
        disCa.data = mEzp;
        DispatchEvent(Event_14, disCa);
        yield return new WaitForSeconds(0.1f);

        tileList.Clear();
        tileList.Add(0 + "_" + 0);
        tileList.Add(0 + "_" + 1);
        tileList.Add(0 + "_" + 2);
        tileList.Add(0 + "_" + 3);
        tileList.Add(0 + "_" + 4);
        tileList.Add(0 + "_" + 5);
        tileList.Add(0 + "_" + 6);
        disCa = new ClientEventArgs();
        mEzp.tileList = tileList;
        disCa.data = mEzp;
        DispatchEvent(Event_14, disCa);
    }
}
