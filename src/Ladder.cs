/*
 * Marks a ladder volume whose climb vector runs from the bottom marker to the top one; any
 * collider whose root is tagged Player latches that root's LadderPlayer onto it.
 */
using UnityEngine;

public class Ladder : MonoBehaviour {

	public GameObject ladderBottom;
	public GameObject ladderTop;
	private Vector3 climbDirection = Vector3.zero;
	
	// Use this for initialization
	void Start () {
		climbDirection = ladderTop.transform.position - ladderBottom.transform.position;
	}

	public Vector3 ClimbDirection()
	{
		return climbDirection;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.transform.root.tag == "Player")
		{
			LadderPlayer ladderPlayer = other.transform.root.GetComponent<LadderPlayer>();
			ladderPlayer.LatchLadder(this);
		}
	}

}
