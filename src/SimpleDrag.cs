/*
 * Keeps a MailTitleController reference; drag events reach OnDrag, which does nothing.
 */
using UnityEngine;
public class SimpleDrag : MonoBehaviour
{
    public MailTitleController mRoot;
	
    void OnDrag (Vector2 delta) 
	{
    }
}
