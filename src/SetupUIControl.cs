/*
 * Runs the settings panel. Music volume and view sensitivity are read from PlayerPrefs at start
 * and shown on two progress bars. Every bar change is stored back, and for music it is also
 * applied to the global AudioListener volume. enter_type decides whether closing the panel returns
 * to the main menu or to the battle menu.
 */
using UnityEngine;

public class SetupUIControl : MonoBehaviour {

	public BattleUIControl battle_uiCtrl;

	public GameObject panel_mainMenu;
	public GameObject panel_setup;
	public UIProgressBar musicProgressBar;
	public UIProgressBar controlProgressBar;
	public static int enter_type=1; //1代表从主菜单进入，2代表从战斗界面进入
	
	public static float musicFactorValue=0.5f;
	public static float controlFactorValue=0.5f;
	// Use this for initialization
	void Start () {
		
		//playerPrefs的相应属性
		musicFactorValue=PlayerPrefs.GetFloat("musicFactorValue",0.7f);
		// Saved values replace the 0.5 field defaults; when nothing is saved, music starts at 0.7
		// and sensitivity at 0.3.
		controlFactorValue=PlayerPrefs.GetFloat("controlFactorValue",0.3f);
		
		
		//设置相应的ui
		musicProgressBar.value=musicFactorValue;
		controlProgressBar.value=controlFactorValue;
		
		AudioListener.volume=musicFactorValue;
	}
	
	// Update is called once per frame
	void Update () {
		
		
		
	}
	
	
	public void clickSetupBackToMenu()
	{
		
		this.panel_setup.SetActive(false);
		// Values other than 1 or 2 only hide the setup panel.
		if(enter_type==1)
		{
			this.panel_mainMenu.SetActive(true);
            AdmobInU3D.instance.show_myself();
		}else if(enter_type==2)
		{
            this.battle_uiCtrl.enable_Panel_battleMenu();
            AdmobInU3D.instance.show_myself();
		}
	}
	
	
	
	//有关设置面板中的内容
	
	//记录音乐声音变化
	public void musicOnValueChanged()
	{
		
		// UIProgressBar.current is only set while NGUI dispatches a bar's change event, so calls
		// from anywhere else do nothing.
		if(UIProgressBar.current!=null)
		{
			musicFactorValue=UIProgressBar.current.value;
			AudioListener.volume=musicFactorValue;
			
			PlayerPrefs.SetFloat("musicFactorValue",musicFactorValue);
		}
	}
	
	//记录视角灵敏度的变化
	public void controlSenseOnValueChanged()
	{
		
		if(UIProgressBar.current!=null)
		{
			controlFactorValue=UIProgressBar.current.value;
			
			PlayerPrefs.SetFloat("controlFactorValue",controlFactorValue);
		}
	}
	
	
	

}
