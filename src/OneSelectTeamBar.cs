/*
 * Shows a player's name in the team selection list, with a background that depends on the team.
 */
using UnityEngine;

public class OneSelectTeamBar : MonoBehaviour {

	public byte teamID;
	public string playerName=string.Empty;
	public UISprite sprite_barBG;
	public UILabel lab_playerName;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setTeamBarInfo(byte teamID,string playerName)
	{
		this.teamID=teamID;
		this.playerName=playerName;
		this.lab_playerName.text=playerName;

		// Team 1 gets the Top1 sprite; every other team, including 0, gets Top4.
		if(teamID==1)
		{
			this.sprite_barBG.spriteName="bar_billboardTop1";
		}else this.sprite_barBG.spriteName="bar_billboardTop4";
	}
}
