using UnityEngine;

/// <summary>
/// One digit of the kill counter. startEnemyMoveCount rolls the digit up, one step every 0.05 s
/// and wrapping 9 to 0, until it shows the new value; each step raises "ACountEvent" with the
/// digit shown, and the end of the roll raises it with 10.
/// </summary>
public class FightEnemyCount : ClientEventDispatcher
{
    public UILabel mLabel;

    private int mShown;
    private int mTarget;

    public void startEnemyMoveCount(int digit)
    {
        mTarget = digit;
        CancelInvoke("Roll");
        InvokeRepeating("Roll", 0.05f, 0.05f);
    }

    void Roll()
    {
        if (mShown == mTarget)
        {
            CancelInvoke("Roll");
            Raise(10);
            return;
        }
        mShown = (mShown + 1) % 10;
        mLabel.text = mShown.ToString();
        Raise(mShown);
    }

    void Raise(int value)
    {
        ClientEventArgs e = new ClientEventArgs();
        e.data = value;
        DispatchEvent("ACountEvent", e);
    }
}
