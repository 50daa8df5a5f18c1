using UnityEngine;

/// <summary>
/// Label whose text comes from the localization table: setting key shows that key's text on the
/// UILabel of this object.
/// </summary>
public class LocalizedLabel : MonoBehaviour
{
	public string key
	{
		set { GetComponent<UILabel>().text = LocalizationManager.Instance.GetLocText(value); }
	}
}
