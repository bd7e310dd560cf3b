using CS2WebServer.DataStruct;
using UnityEngine;

/// <summary>
/// setMySelfItemList has no body, so calling it does nothing.
/// </summary>
public class ItemUIControl : MonoBehaviour {
   
	// Use this for initialization
    private void Start() {}
	
	// Update is called once per frame
    private void Update() {}
   
   public void setMySelfItemList()
   {}
}
