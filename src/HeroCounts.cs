/*
 * Writes the hero count label as owned heroes over the ExcludeDict entry count. Each number is
 * padded to three digits and wrapped in NGUI color tags, so 7 and 120 give 007/120.
 */
using UnityEngine;

public class HeroCounts : MonoBehaviour
{
	public UILabel CountsLabel;
	private void OnEnable()
	{
		if (this.CountsLabel == null)
		{
			// Falls back to the first UILabel found under this object.
			this.CountsLabel = base.transform.GetComponentInChildren<UILabel>();
		}
		int count = Client.Instance().Data.HeroInfoList.Count;
		int count2 = XMLManager.Instance.HeroExcludeXmlClass.ExcludeDict.Count;
		if (this.CountsLabel != null)
		{
			this.CountsLabel.text = string.Concat(new string[]
			{
				"[ffffff]",
				count.ToString("D3"),
				BramedexTools.ColorEnd,
				"[fac39b]/",
				count2.ToString("D3"),
				BramedexTools.ColorEnd
			});
		}
	}
	public void Refresh()
	{
		// Reuses OnEnable so the label can be refreshed while the object stays active.
		this.OnEnable();
	}
}
