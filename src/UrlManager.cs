/*
 * Declares an empty class whose constructor does nothing and which holds no state.
 */
using UnityEngine;

public class UrlManager  {
	public UrlManager()
	{
		
	}
}
