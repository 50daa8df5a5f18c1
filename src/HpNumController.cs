/*
 * A pooled floating number. InitWithNum draws the digits as sprites and flies the object along a
 * short random arc. After one second, Des stops the tween, hides the digits and returns the object
 * to the pool.
 */
using UnityEngine;

public class HpNumController : PoolElement
{
	public Transform[] m_ChildNums;

	public string m_NumString;

	private float m_LifeTime = 1f;

	public string mSNumPrefix = string.Empty;

	public string mBNumPrefix = string.Empty;

	private int mThreshold = 15;

	public void Des()
	{
		iTween.Stop(base.gameObject);
		Transform[] mChildNums = m_ChildNums;
		foreach (Transform transform in mChildNums)
		{
			transform.gameObject.SetActive(false);
		}
		BecomeDisactive();
	}

	public override void BecomeActive()
	{
		base.gameObject.SetActive(true);
	}

	public override void BecomeDisactive()
	{
		base.BecomeDisactive();
		base.gameObject.transform.parent = mSimplePool.transform;
		base.gameObject.SetActive(false);
	}

	/// <summary>
	/// A negative number is shown by its magnitude only when shouldHaveNagitive is set; otherwise
	/// nothing is shown. Up to nine digits are drawn, with the small prefix for values below 15.
	/// For example, 23 uses the big prefix for both 2 and 3.
	/// </summary>
	public void InitWithNum(int num, bool shouldHaveNagitive = false)
	{
		if (num < 0)
		{
			if (shouldHaveNagitive)
			{
				num *= -1;
			}
			else
			{
				Debug.LogError("num <0,return  ");
				return;
			}
		}
		string text = num.ToString();
		for (int i = 0; i < Mathf.Min(text.Length, 9); i++)
		{
			m_ChildNums[i].gameObject.SetActive(true);
			string text2 = string.Empty;
			if (num < mThreshold)
			{
				text2 = mSNumPrefix;
			}
			else
			{
				text2 = mBNumPrefix;
			}
			m_ChildNums[i].GetComponent<UISprite>().spriteName = text2 + text[i].ToString();
			m_ChildNums[i].GetComponent<UISprite>().MakePixelPerfect();
		}
		Invoke("Des", m_LifeTime);
		InitPos();
	}

	/// <summary>
	/// Builds a three-point path. It starts here, peaks 10 to 30 to the right and 40 to 80 up, and
	/// ends at 2.4 times the first x offset, between -10 and 9 vertically. The move runs over 0.5
	/// s.
	/// </summary>
	private void InitPos()
	{
		float num = 20f;
		float num2 = 40f;
		Vector3 position = base.transform.position;
		float num3 = Random.Range(num * 0.5f, num * 1.5f);
		int num4 = Random.Range(0, 10);
		float num5 = num3;
		float num6 = num5 * 1.2f;
		float num7 = Random.Range(num2, num2 * 2f);
		float num8 = Random.Range(-10, 10);
		Vector3[] array = new Vector3[3]
		{
			position,
			position + new Vector3(num5, num7, 0f),
			position + new Vector3(num6 * 2f, num8, 0f)
		};
		iTween.MoveTo(base.gameObject, iTween.Hash("time", m_LifeTime - 0.5f, "path", array, "easeType", iTween.EaseType.linear));
	}

	private void FadeColorAlpha()
	{
	}
}
