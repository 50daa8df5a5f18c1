/*
 * Exposes scene markers for the base positions and two cubes through the static m_self, which
 * OnDestroy clears again.
 */
using UnityEngine;



//静态点
public class StaticPoint : MonoBehaviour {
	//大本营的位置
	//顶部
	public GameObject Top;
	//左中部
	public GameObject leftCenter;
	//下方
	public GameObject Bottom;

	public GameObject cube1;
	public GameObject cube2;
	public static StaticPoint m_self;

	void Awake(){
		m_self = this;
	}

	void OnDestroy(){
		Top = null;
		leftCenter = null;
		Bottom = null;
		cube1 = null;
		cube2 = null;
		m_self = null;
	}
}
