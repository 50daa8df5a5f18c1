using UnityEngine;

/// <summary>
/// Level-up part of the fight result panel. FightWinOrLoseGroup keeps a reference to it; the
/// level-up itself is shown by RoleUpgrade.
/// </summary>
public class BattleUpgrageInfo : MonoBehaviour
{
}
