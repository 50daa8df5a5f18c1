using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared helpers of the screens: placing and clearing children, getting or adding a component,
/// list copies, NGUI colour tags, label text, the sprite names of frames, stars and troop icons,
/// and the time constants of the slow-motion and click lock. All members are static; BramedexTools
/// is the same helper under its other name.
/// </summary>
public class TaijiTools
{
	/// <summary>How ClearAllChildBut destroys a child: callers pass Object.Destroy.</summary>
	public delegate void DestroyDelgate (Object obj);

	/// <summary>NGUI colour tags: red, brown and the end of a colour.</summary>
	public const string ColorRed = "[ff0000]";
	public const string ColorBrown = "[452916]";
	public const string ColorEnd = "[-]";

	/// <summary>Time runs 1/ScaleRate as fast while a fight is held by a revive offer or a guide step.</summary>
	public const float ScaleRate = 100f;
	/// <summary>Seconds a guide arrow ignores clicks after one.</summary>
	public const float IgnoreClickSec = 0.5f;

	/// <summary>Quality frames, index = colour or quality - 1 (grey, green, blue, purple, gold).</summary>
	public static readonly string[] HeroFrameColorSpriteNames = { "pinzhi-hui", "pinzhi-lv", "pinzhi-lan", "pinzhi-zi", "pinzhi-huang" };
	public static readonly string[] PropFrameColorSpriteNames = HeroFrameColorSpriteNames;
	public static readonly string[] EquipmentFrameColorSpriteNames = HeroFrameColorSpriteNames;
	/// <summary>Equipment pieces: blue and purple have their own piece frames.</summary>
	public static readonly string[] EquipPatchFrameColorSpriteNames = { "pinzhi-hui", "pinzhi-lv", "suipian-lan", "suipian-zi", "pinzhi-huang" };
	public const string HeroPatchFrameColorSpriteName = "suipian-lan";
	/// <summary>Star rows of a hero icon, index = stars - 1.</summary>
	public static readonly string[] HeroIconStarsSpriteNames = { "xing1", "xing2", "xing3", "xing4", "xing5" };
	/// <summary>Troop icons, index = soldier type - 1 (types without a troop are empty).</summary>
	public static readonly string[] TroopSimpleIconSpriteNames = { "shichuibing", "gongjianshou", "huofashi", "", "xiongmaoren", "", "dujiaoshou", "", "xunshoushi", "", "yaijing", "xixuegui" };

	/// <summary>Makes child a child of parent with these local position, rotation (Euler) and scale.</summary>
	public static void AddChildTo (Transform parent, Transform child, Vector3 localPosition, Vector3 localEuler, Vector3 localScale)
	{
		child.parent = parent;
		child.localPosition = localPosition;
		child.localEulerAngles = localEuler;
		child.localScale = localScale;
	}

	/// <summary>Destroys every child of root except those named keepName ("" keeps none).</summary>
	public static void ClearAllChildBut (Transform root, string keepName, DestroyDelgate destroy)
	{
		foreach (Transform child in root) {
			if (child.name != keepName) {
				destroy (child.gameObject);
			}
		}
	}

	/// <summary>The component T of go, added when it has none.</summary>
	public static T GetComponentInObject<T> (ref GameObject go) where T : Component
	{
		T component = go.GetComponent<T> ();
		if (component == null) {
			component = go.AddComponent<T> ();
		}
		return component;
	}

	/// <summary>A new list with the same elements (the elements themselves are shared).</summary>
	public static List<T> DeepCopy<T> (List<T> list)
	{
		return new List<T> (list);
	}

	/// <summary>text in the NGUI colour hex ("b9271d").</summary>
	public static string Color (string text, string hex)
	{
		return "[" + hex + "]" + text + ColorEnd;
	}

	/// <summary>Sets the label's text when there is a label.</summary>
	public static void SetLabelText (UILabel label, string text)
	{
		if (label != null) {
			label.text = text;
		}
	}
}
