using UnityEngine;

/// <summary>
/// The chat window. Tapping its background (ChatBackground) closes it.
/// </summary>
public class ChatSystem : MonoBehaviour
{
	public void ChatReturnClicked ()
	{
		gameObject.SetActive (false);
	}
}
