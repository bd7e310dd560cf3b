/*
 * Hit points drop by each damage amount and stop at 0, so 30 damage at 20 points leaves 0.
 */
using UnityEngine;

public class PlayerDamage : MonoBehaviour {

	public float hitPoints = 100f;

	public void TotalDamage(float damage)
	{
		hitPoints = Mathf.Max(0f, hitPoints - damage);
	}
}
