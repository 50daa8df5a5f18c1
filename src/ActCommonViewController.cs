/*
 * A UIController subclass with only an empty constructor, adding no behavior.
 */
using UnityEngine;

public class ActCommonViewController:UIController
{
	public ActCommonViewController ()
	{
	}
}
