using UnityEngine;

/// <summary>
/// Fight panel that shows the enemy count EnemyNumLogic hands it after each kill.
/// </summary>
public class RewardsPanel : MonoBehaviour
{
    public UILabel mEnemyCountLabel;

    public void ChangeEnemyCount(int count)
    {
        mEnemyCountLabel.text = count.ToString();
    }

    void OnDestroy()
    {
        mEnemyCountLabel = null;
    }
}
