using UnityEngine;

public class SelectGun : MonoBehaviour {
	
	public int gunID;
	public WeaponManager wpManager;
	public MaskUIControl maskUIControl;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void switchGun(){


		// Guns 15 and 12 get a 2-second notice and never reach the weapon manager.
		if(gunID==15||gunID==12)
		{
			maskUIControl.showMask("该枪械威力过大，暂不开放，正在改造中。",false,2f);
			return;
		}
		
		wpManager.SwitchWeaponsByIndex(gunID);


	}
}
