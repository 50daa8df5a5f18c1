using System.Collections.Generic;

/// <summary>
/// One enemy slot of a fight wave, as the stage wave XML and the Arena, Dragon and Infinite
/// tables list it: its tile position, the comma-separated enemy ids (0 is an empty slot), the
/// boss point (empty for a normal enemy) and the refill time.
/// </summary>
public class FightPlayInfo
{
    public string EnemyPostion;

    private string mID;

    /// <summary>
    /// Setting the ids also parses them into IDS; an empty ID leaves IDS null.
    /// </summary>
    public string ID
    {
        get { return mID; }
        set
        {
            mID = value;
            IDS = string.IsNullOrEmpty(value) ? null : new List<string>(value.Split(',')).ConvertAll<int>(int.Parse);
        }
    }

    public List<int> IDS;

    public string Bosspoint;

    public float FillTime;

    public override string ToString()
    {
        return "FightPlayInfo Postion=" + EnemyPostion + " ID=" + ID + " bosspoint=" + Bosspoint + " FillTime=" + FillTime;
    }
}
