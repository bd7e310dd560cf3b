/*
 * Holds inspector-set references and a flag that marks a player as AI; no code here reads or
 * changes them.
 */
using UnityEngine;

public class AIPlayerControl : MonoBehaviour {

	public bool isAIPlayer;
	public GameObject lookObj;
	public Transform tranf_Compare;
	public Transform tranf_Comp_small;
}
