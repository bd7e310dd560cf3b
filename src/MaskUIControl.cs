/*
 * Shows a modal mask panel with a notice text, can animate trailing dots on it, and hides it by
 * itself after stayTime seconds. The static isShowMaskNow lets other screens ignore clicks while
 * the mask is up.
 */
using UnityEngine;

public class MaskUIControl : MonoBehaviour {

	private static string maskNoticeContent=string.Empty;
	public GameObject panel_mask;
	public UILabel lab_maskContent;
	private static bool isDoAnimation;

	private float lastCheckTime;
	public static bool isShowMaskNow;
	private float startShowMaskTime;
	private float stayTime=8f;
	private int aniStep;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Every 0.8 seconds the label cycles through four states: plain text, then one, two and
		// three dots. aniStep reaches 4 after the last state and wraps back to 0 before the next
		// use.
		if(isDoAnimation&&(Time.time-lastCheckTime>=0.8f))
		{
			if(aniStep>3)
			{
				aniStep=0;
			}
			lastCheckTime=Time.time;

			if(aniStep==0)
			{
				lab_maskContent.text=maskNoticeContent;
			}
			if(aniStep==1)
			{
				lab_maskContent.text=maskNoticeContent+" .";
			}
			if(aniStep==2)
			{
				lab_maskContent.text=maskNoticeContent+" . .";
			}
			if(aniStep==3)
			{
				lab_maskContent.text=maskNoticeContent+" . . .";
			}
			
			aniStep++;
		}
		// Resetting stayTime to 8 after dismissal means a custom duration from the three-argument
		// showMask lasts for one showing only.
		if((Time.time-startShowMaskTime>=stayTime)&&isShowMaskNow)
		{
			dismissMask();
			stayTime=8f;
		}
	}

	public void showMask(string noticeContent, bool isAnimation)
	{
		maskNoticeContent=noticeContent;
		isDoAnimation=isAnimation;
		lab_maskContent.text=maskNoticeContent;
		aniStep=0;
		isShowMaskNow=true;
		// This overload always uses the 8-second default, replacing any earlier custom duration.
		stayTime=8f;
		startShowMaskTime=Time.time;
		panel_mask.SetActive(true);
	}

	public void showMask(string noticeContent, bool isAnimation, float stayTime)
	{
		this.stayTime=stayTime;
		maskNoticeContent=noticeContent;
		isDoAnimation=isAnimation;
		lab_maskContent.text=maskNoticeContent;
		aniStep=0;
		isShowMaskNow=true;
		startShowMaskTime=Time.time;
		panel_mask.SetActive(true);
	}

	public void dismissMask()
	{
		isShowMaskNow=false;
		panel_mask.SetActive(false);
	}
}
