using UnityEngine;

/// <summary>
/// The announcement popup: ChatProxy activates it and fills in the title and the text; a click
/// on it closes it.
/// </summary>
public class Notice : MonoBehaviour
{
	public UILabel mTitleLabel;
	public UILabel mContentLabel;

	public void SetNotice (string title, string content)
	{
		mTitleLabel.text = title;
		mContentLabel.text = content;
	}

	void OnClick ()
	{
		gameObject.SetActive (false);
	}
}
