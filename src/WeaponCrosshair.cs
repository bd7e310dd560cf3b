/*
 * Stores the last position passed to handle_auto_crosshair; no code here reads it.
 */
using UnityEngine;

public class WeaponCrosshair : MonoBehaviour {

	public Vector3 auto_crosshair_pos;

	public void handle_auto_crosshair(Vector3 _pos)
	{
		auto_crosshair_pos = _pos;
	}
}
