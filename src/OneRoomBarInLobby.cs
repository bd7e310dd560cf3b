/*
 * Displays one room entry in the lobby list (map icon, name, player count and game mode) and
 * stores the room data in its public fields.
 */
using UnityEngine;

public class OneRoomBarInLobby : MonoBehaviour {

	public string roomID;
	public string roomDisplayName;
	public int playerNum;
	public int playerAINum; //房间内机器人的数量
	public byte mapID;

	public UISprite sprite_mapIcon;
	public UILabel lab_roomName;
	public UILabel lab_playerNum;
	public UILabel lab_type;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setOneRoomBar(string roomDisplayName, int playerNum, int playerAINum, string roomID, byte mapID,byte gameMode,int roomMaxPlayerNum)
	{

		this.roomID=roomID;
		this.roomDisplayName=roomDisplayName;

		// Humans and AI are counted together and capped at the room maximum; e.g. 7 players plus 3
		// AI with a maximum of 8 shows "8/8".
		if(playerNum+playerAINum>roomMaxPlayerNum)
		{
			this.playerNum=roomMaxPlayerNum;
		}else this.playerNum=playerNum+playerAINum;

		this.mapID=mapID;

		// mapID is 1-based here, while gameMode indexes GAME_MODE_NAME from 0.
		this.sprite_mapIcon.spriteName=GameConst.MAPS_ICON_NAME[mapID-1];

		this.lab_roomName.text=roomDisplayName;
		this.lab_playerNum.text=this.playerNum.ToString()+"/"+roomMaxPlayerNum;
		this.lab_type.text = GameConst.GAME_MODE_NAME[gameMode];
	}
}
