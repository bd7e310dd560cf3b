/*
 * Same color pulse as auto_color, but both colors and the speed are public, so they can be set per
 * object.
 */
using UnityEngine;

public class auto_color_02 : MonoBehaviour {
    
    UISprite   my_sprite;

    Color cur_color;
    public Color color_from_01 = new Color (1f, 1f, 1f, 1f);          // 白色;
    public Color color_to_02   = new Color (0.84f, 0.74f, 0.64f, 1f); // 黄色;
    
    public float cg_speed = 5f;
    float cur_val  = 1f;
    
    // Use this for initialization
    void Start () {
        my_sprite = gameObject.GetComponent <UISprite> ();
    }
    
    // Update is called once per frame
    void Update () {
        // One full cycle lasts 2 / cg_speed seconds; a cg_speed of 0 holds the sprite at
        // color_from_01.
        cur_val = Mathf.PingPong(Time.time * cg_speed, 1f);
        cur_color = Color.Lerp (color_from_01, color_to_02, cur_val);
        
        my_sprite.color = cur_color;
    }
}
