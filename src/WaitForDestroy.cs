using UnityEngine;

public class WaitForDestroy : MonoBehaviour 
{
	public float lifeTime= 2.0f;
	
	/// <summary>
	/// The destroy timer is fixed here, so changing lifeTime after Awake has no effect.
	/// </summary>
	void Awake() 
	{
		//destroy it over LifeTime
		Destroy (gameObject, lifeTime);
	}
}
