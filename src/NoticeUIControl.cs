using UnityEngine;

public class NoticeUIControl : MonoBehaviour {

	public GameObject panel_notice;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Deactivates the notice panel. Nothing in this class shows it again.
	/// </summary>
	public void noticeMoveComplete()
	{
		panel_notice.SetActive(false);
	}
}
