/*
 * Pulses the attached UISprite between white and a tan color. Mathf.PingPong turns Time.time *
 * cg_speed into a 0 to 1 to 0 triangle wave, and Color.Lerp blends the two colors by that value.
 */
using UnityEngine;

public class auto_color : MonoBehaviour {

    UISprite   my_sprite;

    Color cur_color;
    Color color_from_01;
    Color color_to_02;

    float cg_speed = 5f;
    float cur_val  = 1f;

	// Use this for initialization
	void Start () {
        my_sprite = gameObject.GetComponent <UISprite> ();

        color_from_01 = new Color (1f, 1f, 1f, 1f);          // 白色;
        color_to_02   = new Color (0.84f, 0.74f, 0.64f, 1f); // 黄色;
    }
	
	// Update is called once per frame
	void Update () {
        // With cg_speed 5 a full white-tan-white cycle takes 0.4 s. Example: Time.time 0.3 gives
        // 1.5, which PingPong folds to 0.5, the midpoint color.
        cur_val = Mathf.PingPong(Time.time * cg_speed, 1f);
        cur_color = Color.Lerp (color_from_01, color_to_02, cur_val);

        my_sprite.color = cur_color;
	}
}
