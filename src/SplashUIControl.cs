using UnityEngine;


public class SplashUIControl : MonoBehaviour {

	public float loadPercentage;
	public UIScrollBar scrollBar;
	private AsyncOperation async;
	// Use this for initialization
	void Start () {
		
		loadPercentage=0f;
		async=Application.LoadLevelAsync("MainMenu");
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// AsyncOperation.progress runs from 0 to 1, the same range as the scroll bar value.
		loadPercentage=async.progress;
		scrollBar.value=loadPercentage;
		
	}
}
