using UnityEngine;

[AddComponentMenu("FPS system/Weapon System/SniperScope")]
public class SniperScope : MonoBehaviour
{
	public Texture2D scopeTexture;//the texture that acts like a scope over the screen. If the texture doesn't have enough space in it's corners for the camera, it will look streched
	public GameObject[] objectsToDeactivate;//objects that get deactivated while aiming, like the weapon model itself, a crosshair, a sprint animation, etc. You want to place all the objects you don't want to be visible while using the scope

	private WeaponScript weapScript;



	#region Functions
	void Awake()
	{
		weapScript = gameObject.GetComponent<WeaponScript>();

	}//end awake
	
	
	/// <summary>
	/// OnGUI can run several times per frame, so the objects are set active or inactive again on
	/// every call.
	/// </summary>
	void OnGUI()
	{
		if(weapScript.aimed)
			{
				// The overlay is 1.8 times the screen height wide, centred, and always starts at y
				// 0. At 1920x1080 it is 1944 wide at x -12, so it overflows both sides slightly.
				GUI.DrawTexture(new Rect(Screen.width/2 - Screen.height * 1.8f/2, (Screen.height/2 - Screen.height/2), Screen.height * 1.8f, Screen.height), scopeTexture);
				for(int i = 0; i < objectsToDeactivate.Length; i++)
					{
						objectsToDeactivate[i].SetActive(false);
					}//end for
			}//end aimed
		else
			{
				for(int i = 0; i < objectsToDeactivate.Length; i++)
					{
						objectsToDeactivate[i].SetActive(true);
					}//end for

			}//end else
	
	}//endGui
	
	#endregion
	
}//end class
