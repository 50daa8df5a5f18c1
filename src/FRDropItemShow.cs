/*
 * Base for drop-item widgets: toggles visibility and leaves InitWithNo for subclasses to fill.
 */
using UnityEngine;

public class FRDropItemShow : MonoBehaviour
{
    public void SetVisible(bool visible)
    {
        gameObject.SetActive(visible);
    }

    public virtual void InitWithNo(int no, int num)
    {
    }
}
