/*
 * Lets the player pick a map and then either starts a local game or creates a Photon room. The
 * static gameMode decides which: mode 0 switches Photon to offline mode and loads the scene in a
 * coroutine, and every other mode creates a room with custom properties shown in the lobby.
 * setSingleMode and setMultiMode choose which back button is shown, and only setSingleMode also
 * resets gameMode.
 */
using UnityEngine;
using System.Collections;

public class SelectMapUIControl : MonoBehaviour {
	
	public GameObject panel_mainMenu;
	public GameObject panel_selectMap;
	public GameObject panel_lobby;
	
	public GameObject btn_multiBack;
	public GameObject btn_singleBack;

	public UISprite[] sprite_mapName;
	public UILabel[] lab_mapIntro;
	public UILabel[] lab_playerNum;
	public UILabel[] lab_mapType;
	
	public MaskUIControl maskUIControl;
	public BattleUIControl battleUIControl;
	public static byte gameMode=0;//0代表僵尸单机模式，1代表僵尸多人模式，2代表死斗单机模式，3代表死斗多人模式，4代表团队死斗单机模式，5代表团队死斗多机模式
	//默认是僵尸单机模式，点击加入僵尸大厅，或者点击快速加入和创建房间，会自动变成僵尸多人模式；点击其他随机加入，会自动变成对抗模式
	
	// Use this for initialization
	void Start () {
		
	
	}
	
	// Update is called once per frame
	void Update () {
		

		
		
		
	}
	
	public void setSingleMode()
	{
		this.btn_multiBack.SetActive(false);
		this.btn_singleBack.SetActive(true);

		gameMode=0;
	}
	
	public void setMultiMode()
	{
		this.btn_multiBack.SetActive(true);
		this.btn_singleBack.SetActive(false);
	}
	
	public void clickSingleBackToMenu()
	{
		
		panel_selectMap.SetActive(false);
		panel_mainMenu.SetActive(true);


	}
	
	public void clickMultiBackToLobby()
	{
		panel_selectMap.SetActive(false);
		panel_lobby.SetActive(true);

	}
	
	public void clickForCreateRealRoom()
	{
		
		maskUIControl.showMask("正在创建房间，请等待",true);
		
		try{
			// The map ID is the selected button's name after its first 9 characters; for a
			// 9-character name followed by "3", the ID is 3 and index 2 is used below.
			int selectedMapID=System.Convert.ToInt32(UICamera.selectedObject.name.Substring(9,UICamera.selectedObject.name.Length-9));
			
			print("selectMapID "+selectedMapID);
			
			if(gameMode==0)
			{
				string selectedMapName = GameConst.MAPS_SCENE_NAME[selectedMapID-1];
				
				this.battleUIControl.enabled = true;
				
				
				// Offline mode lets the battle scene make Photon calls without a server
				// connection.
				PhotonNetwork.PhotonServerSettings.HostType=ServerSettings.HostingOption.OfflineMode;
				StartCoroutine(LoadMap(selectedMapName));
				
			}else
			{
				PhotonNetwork.player.name=GamePlayerInfo.myBaiscInfo.playerName;
				
				ExitGames.Client.Photon.Hashtable roomOption = new ExitGames.Client.Photon.Hashtable(); 
				
				roomOption ["RoomDisplayName"] = LobbyUIControl.createRoomName;//房间显示名称
				roomOption ["MapID"] = (byte)selectedMapID;//地图ID
				roomOption["RoundDuration"]= BattleUIControl.roundDuration;//回合时间
				roomOption["GameMode"]=gameMode; //游戏模式编码
				roomOption["AINum"]=0;//默认房间内有0个机器人
				
				// Listing all five keys makes each one visible to clients browsing the lobby, not
				// only to players inside the room.
				string[] roomPropsInLobby= new string[5];
				roomPropsInLobby[0]="RoomDisplayName"; //房间显示名称
				roomPropsInLobby[1]="RoundDuration"; //游戏时间
				roomPropsInLobby[2]="GameMode"; //游戏模型
				roomPropsInLobby[3]="MapID";   //地图ID
                roomPropsInLobby[4] = "AINum"; //地图机器人数
				
				//所有人都有权限查询及结束房间
				PhotonNetwork.CreateRoom(LobbyUIControl.createRoomID, true, true, GameConst.MAPS_MAX_PLAYER_NUM[selectedMapID-1], roomOption,roomPropsInLobby);
				
				
			}
			
			
		}catch(System.Exception e)
		{
			
		}
		
	}
	
	private IEnumerator LoadMap(string sceneName) {
		
        // Pauses Photon message dispatch so that no network events are handled while the scene
        // changes; dispatch resumes after loading.
        PhotonNetwork.isMessageQueueRunning = false;

		// The one-second wait lets the animated mask show before loading starts.
		yield return new WaitForSeconds(1);
		
		Application.backgroundLoadingPriority = ThreadPriority.High;
		AsyncOperation async = Application.LoadLevelAsync(sceneName);
		
		yield return async;
		
		maskUIControl.dismissMask();
		
		
		Debug.Log ("Loading complete");
	    PhotonNetwork.isMessageQueueRunning = true;
	}
	

}
