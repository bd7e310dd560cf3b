/*
 * Every frame, compares the world height of check_posi with two reference transforms. cur_state is
 * set to 100 above up_limit_posi, to -100 below down_limit_posi, and to 0 otherwise.
 */
using UnityEngine;

public class auto_rotate_limit : MonoBehaviour {
    
    public int cur_state; // -100 - 100 
    
    public Transform up_limit_posi;
    public Transform down_limit_posi;
    
    public Transform check_posi;
    
    // Use this for initialization
    void Start () {
    }
    
    // Update is called once per frame
    void Update () {
        auto_check_posi ();
    }
    
    private void auto_check_posi ()
    {
        // The upper test runs first, so it wins if the limits are crossed. The comparisons are
        // strict, so a height exactly on a limit yields 0.
        if (check_posi.position.y > up_limit_posi.position.y)
        {
            cur_state = 100;
        }else if (check_posi.position.y < down_limit_posi.position.y) {
            cur_state = -100;
        }else {
            cur_state = 0;
        }
    }
}
