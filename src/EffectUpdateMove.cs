/*
 * Keeps this object on m_Model's position every frame, shifted -10 on z.
 */
using UnityEngine;

public class EffectUpdateMove : MonoBehaviour {
	
	public GameObject m_Model;
	
	void Update()
	{
		if(m_Model==null){
			return;
		}
		
		gameObject.transform.position = m_Model.transform.position+new Vector3(0,0,-10);
	}
	
	void OnDestroy()
	{
		m_Model=null;
	}
}
