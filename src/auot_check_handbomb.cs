/*
 * Each frame shows or hides a grenade icon and label from
 * Panel_battleBtn_02.instance.handbomb_NumLeft: a count of zero or less disables both, any
 * positive count enables both. Only the components are toggled, so their GameObjects stay active.
 */
using UnityEngine;

public class auot_check_handbomb : MonoBehaviour {

	public UISprite ui_sprite_01;
	public UILabel  ui_label_01;
    
	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {	
		auto_check_show_it ();
	}

	private void auto_check_show_it()
	{
        if (Panel_battleBtn_02.instance.handbomb_NumLeft <= 0)
        {
            hide_handbomb_Total ();
        }else {
            show_handbomb_Total ();
        }
	}

    private void hide_handbomb_Total ()
    {
        ui_sprite_01.enabled = false;
        ui_label_01.enabled = false;
    }

    private void show_handbomb_Total ()
    {
        ui_sprite_01.enabled = true;
        ui_label_01.enabled = true;
    }
}
