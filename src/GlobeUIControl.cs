using UnityEngine;

/// <summary>
/// Holds no fields or behaviour.
/// </summary>
public class GlobeUIControl : MonoBehaviour {
	// Use this for initialization
    private void Start() {}
	
	// Update is called once per frame
    private void Update() {}
}
