/*
 * Fills one row of the battle statistics board with a player's name, kills and deaths, and colours
 * its background by team.
 */
using UnityEngine;

public class OneBattleStatisicsBar : MonoBehaviour {

	public byte teamID;
	public UILabel lab_playerName;
	public UILabel lab_playerKill;
	public UILabel lab_playerDeath;
	public UISprite sprite_barBG;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setPlayerStatisicsBarInfo(byte teamID,string playerName,int playerKillNum,int playerDeathNum)
	{
		this.teamID=teamID;

		// Teams 0 to 3 each map to a background sprite; any other teamID leaves the sprite as it
		// was.
		if (teamID == 1)
		{
			this.sprite_barBG.spriteName="bar_billboardTop1";
		}
		if (teamID == 2)
		{
			this.sprite_barBG.spriteName = "bar_billboardTop4";
		}
		if (teamID == 3)
		{
			this.sprite_barBG.spriteName = "bar_billboardTop2";
		}
		if (teamID == 0)
		{
			this.sprite_barBG.spriteName = "bar_billboardTop3";
		}
		
		// The size is set again after the sprite swap, so every row ends up 1024 by 84.
		this.sprite_barBG.SetDimensions(1024, 84);
		
		this.lab_playerName.text=playerName;

		this.lab_playerKill.text=playerKillNum.ToString();
		this.lab_playerDeath.text=playerDeathNum.ToString();
	}
}
