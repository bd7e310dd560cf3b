/*
 * Turns the FPScontroller back on for the root of this object's hierarchy.
 */
using UnityEngine;

public class chase_ctrl : MonoBehaviour {

	public void enable_move()
	{
		transform.root.GetComponent<FPScontroller>().enabled = true;
	}
}
