using UnityEngine;

/// <summary>
/// One row of the endless-battle top list: place, role name and score; filled, it shows.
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
		// The template is inactive, and so is its clone.
		gameObject.SetActive (true);
	}

	/// <summary>The list is rebuilt: the row goes.</summary>
	public void DestroyItem ()
	{
		Destroy (gameObject);
	}
}
