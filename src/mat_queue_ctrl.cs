using UnityEngine;

public class mat_queue_ctrl : MonoBehaviour {

    // 1005 ~ 2000;
    public int  render_queue_Num = 1;

    // Use this for initialization
    void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
        // The shared material is changed every frame, so every object using that material gets
        // this queue.
        if (renderer != null && renderer.sharedMaterial != null)
        {
            renderer.sharedMaterial.renderQueue = render_queue_Num;
        }
    }
}
