/*
 * Handles the lobby selection screen: buttons record the chosen lobby in the static
 * enterLobbyOrder, and Photon callbacks finish the switch. Only lobby 1 starts a connection here,
 * disconnecting first if already connected. Once a lobby is joined, OnJoinedLobby configures the
 * lobby and map screens from enterLobbyOrder and swaps the panels. Every button returns early
 * while a mask is showing.
 */
using UnityEngine;

public class SelectLobbyUIControl : Photon.MonoBehaviour {

	public GameObject panel_mainMenu;
	public GameObject panel_selectLobby;
	public GameObject panel_lobby;
	public LobbyUIControl lobbyUIControl;
	public SelectMapUIControl selectMapUIControl;
	public MaskUIControl maskUIControl;
	public DialogControl dialogControl;
	
	private static byte enterLobbyOrder=0; //0代表僵尸大厅，1代表服务器区1，2代表服务器区2
	// Use this for initialization
	void Start () {
        // Turns Photon message dispatch on, since the map loading coroutine switches the queue off
        // while a scene loads.
        PhotonNetwork.isMessageQueueRunning = true;
	}
	
	// Update is called once per frame
	void Update () {

		
	}

	public void clickSelectLobbyBackToMenu()
	{
		if(MaskUIControl.isShowMaskNow)return;
		
		panel_selectLobby.SetActive(false);
		panel_mainMenu.SetActive(true);
        AdmobInU3D.instance.show_myself();
	}

	public void clickEnterLobbyZommbie()
	{
		if(MaskUIControl.isShowMaskNow)return;
		
		// Only records the choice; this method starts no connection.
		enterLobbyOrder=0;//僵尸服务器大厅

	}
	
	public void clickEnterLobby1()
	{
		if(MaskUIControl.isShowMaskNow)return;
		
		enterLobbyOrder=1;

		maskUIControl.showMask("进入大区，等待中",true);
		
		// The state is not yet Disconnected right after Disconnect returns, so the check below
		// fails and OnDisconnectedFromPhoton makes the connection instead.
		if (PhotonNetwork.connectionState == ConnectionState.Connected) {
			PhotonNetwork.Disconnect();
		}
		
		if (PhotonNetwork.connectionState == ConnectionState.Disconnected) {	
			
			// Self-hosted mode makes Connect use entry 1 of the server address and port lists
			// instead of the cloud settings.
			PhotonNetwork.PhotonServerSettings.HostType=ServerSettings.HostingOption.SelfHosted;
			PhotonNetwork.Connect(GameConst.LIST_CHILD_SERVER_IP[1],GameConst.LIST_CHILD_SERVER_PORT[1],
			                      PhotonNetwork.PhotonServerSettings.AppID,"v0.0.1");		
			
		}
		
		
		
	}
	

	
	public void clickEnterLobby2()
	{
		if(MaskUIControl.isShowMaskNow)return;
		
		enterLobbyOrder=2;//0代表僵尸大厅，1代表服务器区1，2代表服务器区2
		
	}

	void OnJoinedLobby()
	{
		print("OnJoinedLobby");

		// Lobbies 1 and 2 set up the same multiplayer mode, and only 0 uses zombie mode; any other
		// value skips the setup but still swaps the panels.
		if(enterLobbyOrder==0)//进入僵尸大厅
		{
			lobbyUIControl.enabled = true;
			selectMapUIControl.enabled = true;
			
			selectMapUIControl.setMultiMode();
			lobbyUIControl.setZommbieMode();
		}else if(enterLobbyOrder==1) //进入大厅1
		{
			lobbyUIControl.enabled = true;
			selectMapUIControl.enabled = true;
			
			selectMapUIControl.setMultiMode();
			lobbyUIControl.setMultiplayerMode();
		}else if(enterLobbyOrder==2) //进入大厅2
		{
			lobbyUIControl.enabled = true;
			selectMapUIControl.enabled = true;
			
			selectMapUIControl.setMultiMode();
			lobbyUIControl.setMultiplayerMode();
		}
		
		panel_selectLobby.SetActive(false);
		panel_lobby.SetActive(true);
		maskUIControl.dismissMask();
	}

	// A disconnect ends on a later frame; lobby 1 connects once it has.
	void OnDisconnectedFromPhoton()
	{
		// Reconnects only while the selection panel is still open, so a player who has gone back
		// to the menu is not reconnected.
		if (enterLobbyOrder == 1 && panel_selectLobby.activeSelf)
		{
			PhotonNetwork.Connect(GameConst.LIST_CHILD_SERVER_IP[1],GameConst.LIST_CHILD_SERVER_PORT[1],
			                      PhotonNetwork.PhotonServerSettings.AppID,"v0.0.1");
		}
	}

	void OnConnectedToMaster()
	{
		print("OnConnectedToMaster");
	}

	void OnMasterClientSwitched()
	{
		print("OnMasterClientSwitched");
	}
	
	void OnConnectionFail()
	{
		print("OnConnectionFail");
		
		// The failure mask replaces the animated waiting mask, has no animation and uses the
		// default 8-second stay.
		maskUIControl.showMask("连接失败，请重新尝试",false);
	}

    void OnFailedToConnectToPhoton()
    {
        print("OnFailedToConnectToPhoton");

        maskUIControl.showMask("连接失败，请重新尝试", false);
    }

	void OnCustomAuthenticationFailed()
	{
		print("OnCustomAuthenticationFailed");
	}
}
