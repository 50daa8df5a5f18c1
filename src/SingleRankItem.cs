using UnityEngine;

/// <summary>
/// One row of the endless-battle top list: place, role name and score.
/// </summary>
public class SingleRankItem : MonoBehaviour
{
	public UILabel mRankLabel;
	public UILabel mNameLabel;
	public UILabel mScoreLabel;

	public void UpdateData (RankRe re)
	{
		mRankLabel.text = re.getRank ().ToString ();
		mNameLabel.text = re.getRoleName ();
		mScoreLabel.text = re.getScore ().ToString ();
	}

	/// <summary>The list is rebuilt: the row goes.</summary>
	public void DestroyItem ()
	{
		Destroy (gameObject);
	}
}
