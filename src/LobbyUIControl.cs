/*
 * Drives the multiplayer lobby screen. It builds a scrollable list of room bars from the Photon
 * room list and gates the quick-join, join and create actions behind mask, build-lock and
 * forced-update checks. It also reacts to Photon's join, leave, failure and connection callbacks.
 * Joining a room pauses Photon's message queue while the map scene loads asynchronously, then
 * resumes it and hands the room's map, mode and team rosters to the battle UI. A repeating timer
 * started in Start counts players per team and sets the faction panel's display type. Values
 * needed across screens sit in static fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LobbyUIControl : MonoBehaviour
{
    /// <summary>
    /// Publishes this component through the static instance and turns Photon message dispatch back
    /// on, since LoadMap switches it off during scene loads. It then caches the current room list
    /// and schedules auto_check_Team_Situation to run after half a second and then every
    /// time_interval seconds, which is 1 by default.
    /// </summary>
    private void Start()
    {
        LobbyUIControl.instance = this;
        PhotonNetwork.isMessageQueueRunning = true;
        this.allRooms = PhotonNetwork.GetRoomList();
        base.InvokeRepeating("auto_check_Team_Situation", 0.5f, this.time_interval);
    }

    private void Update()
    {
    }

    /// <summary>
    /// Shows the zombie-mode title, hides the multiplayer one and stores mode 1 in the static
    /// SelectMapUIControl.gameMode.
    /// </summary>
    public void setZommbieMode()
    {
        this.titleZommbieMode.SetActive(true);
        this.titleMultiplayerMode.SetActive(false);
        SelectMapUIControl.gameMode = 1;
    }

    /// <summary>
    /// The reverse of setZommbieMode: the titles swap visibility and gameMode becomes 2.
    /// </summary>
    public void setMultiplayerMode()
    {
        this.titleZommbieMode.SetActive(false);
        this.titleMultiplayerMode.SetActive(true);
        SelectMapUIControl.gameMode = 2;
    }

    /// <summary>
    /// Ignored while the create-room panel is open or a mask is showing. A locked build, or a
    /// forced-update demand, shows a two-second message instead. Otherwise Photon picks a random
    /// room, and the result arrives through OnJoinedRoom or OnPhotonRandomJoinFailed.
    /// </summary>
    public void clickQuickJoinRoom()
    {
        if (this.panel_createRoom.activeSelf)
        {
            return;
        }
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        if (WebLogic.isForbidenLogin)
        {
            this.maskUIControl.showMask("该客户端为测试版本，禁止加入正式版。", false, 2f);
            return;
        }
        // Both conditions must hold. A server version different from 3.3 does not block on its
        // own, and neither does the force flag when the version equals 3.3.
        if (CS2WebServer.DataStruct.ServerConfigData._Instance.version != 3.3f && CS2WebServer.DataStruct.ServerConfigData._Instance.isNeedForceUpdateClient)
        {
            this.maskUIControl.showMask("客户端发现新版本，请更新。", false, 2f);
            return;
        }
        PhotonNetwork.JoinRandomRoom();
    }

    /// <summary>
    /// Same gate as clickQuickJoinRoom, except that it does not check whether the create-room panel
    /// is open.
    /// </summary>
    public void clickQuickJoinRoom_old()
    {
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        if (WebLogic.isForbidenLogin)
        {
            this.maskUIControl.showMask("该客户端为测试版本，禁止加入正式版。", false, 2f);
            return;
        }
        if (CS2WebServer.DataStruct.ServerConfigData._Instance.version != 3.3f && CS2WebServer.DataStruct.ServerConfigData._Instance.isNeedForceUpdateClient)
        {
            this.maskUIControl.showMask("客户端发现新版本，请更新。", false, 2f);
            return;
        }
        PhotonNetwork.JoinRandomRoom();
    }

    /// <summary>
    /// Only the mask and forced-update checks apply here; the locked-build check used by the join
    /// paths is not made before the create panel opens.
    /// </summary>
    public void clickCreateRoom()
    {
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        if (CS2WebServer.DataStruct.ServerConfigData._Instance.version != 3.3f && CS2WebServer.DataStruct.ServerConfigData._Instance.isNeedForceUpdateClient)
        {
            this.maskUIControl.showMask("客户端发现新版本，请更新。", false, 2f);
            return;
        }
        this.panel_createRoom.SetActive(true);
    }

    /// <summary>
    /// Returns to the lobby-selection screen: it shows that panel, hides the lobby and create-room
    /// panels and dismisses the mask. It does nothing while a mask is flagged as showing.
    /// </summary>
    public void clickBackToSelectLobby()
    {
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        this.panel_selectLobby.SetActive(true);
        this.panel_lobby.SetActive(false);
        this.maskUIControl.dismissMask();
        this.panel_createRoom.SetActive(false);
    }

    /// <summary>
    /// Each room bar's button calls this (wired up in createOneRoomBar). The bar is found through
    /// UICamera.selectedObject, so this must run while the clicked bar is still NGUI's selected
    /// object. After the same gates as quick join, it joins the bar's trimmed roomID, sets a
    /// randomized player name, flags connectingToRoom and shows a blocking wait mask.
    /// </summary>
    public void clickJoinRoom()
    {
        if (this.panel_createRoom.activeSelf)
        {
            return;
        }
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        if (WebLogic.isForbidenLogin)
        {
            this.maskUIControl.showMask("该客户端为测试版本，禁止加入正式版。", false, 2f);
            return;
        }
        if (CS2WebServer.DataStruct.ServerConfigData._Instance.version != 3.3f && CS2WebServer.DataStruct.ServerConfigData._Instance.isNeedForceUpdateClient)
        {
            this.maskUIControl.showMask("客户端发现新版本，请更新。", false, 2f);
            return;
        }
        OneRoomBarInLobby oneRoomBarInLobby = (OneRoomBarInLobby)UICamera.selectedObject.GetComponent(typeof(OneRoomBarInLobby));
        PhotonNetwork.JoinRoom(oneRoomBarInLobby.roomID.Trim());
        // The name is the trimmed profile name, then "WWWt", then a random integer from 100 to
        // 9,999,999, because Unity's int Range excludes its maximum. For example, "Ann" can become
        // "AnnWWWt52817", so two players with the same profile name are unlikely to share a Photon
        // name.
        PhotonNetwork.playerName = GamePlayerInfo.myBaiscInfo.playerName.Trim() + "WWWt" + UnityEngine.Random.Range(100, 10000000);
        LobbyUIControl.connectingToRoom = true;
        this.maskUIControl.showMask("正在加入房间，请等待", true);
    }

    /// <summary>
    /// Hides the create and lobby panels, opens map selection and stores the room name (with every
    /// space removed) and a fresh room ID in static fields.
    /// </summary>
    public void clickCreateRoomConfirm()
    {
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        this.panel_createRoom.SetActive(false);
        this.panel_lobby.SetActive(false);
        this.panel_selectMap.SetActive(true);
        LobbyUIControl.createRoomName = this.input_roomName.value.Replace(" ", string.Empty);
        // The ID is "RID", a random number below 100000, "_", and then the local year, month, day,
        // hour, minute, second and millisecond joined with no padding or separators. For example,
        // a random 42 gives "RID42_" followed by those digits.
        LobbyUIControl.createRoomID = string.Concat(new object[]
        {
            "RID",
            Tools.rnd.Next(0, 100000),
            "_",
            DateTime.Now.Year,
            DateTime.Now.Month,
            DateTime.Now.Day,
            DateTime.Now.Hour,
            DateTime.Now.Minute,
            DateTime.Now.Second,
            DateTime.Now.Millisecond
        });
    }

    /// <summary>
    /// Closes only the create-room panel, and only when no mask is showing.
    /// </summary>
    public void clickCreateRoomBack()
    {
        if (MaskUIControl.isShowMaskNow)
        {
            return;
        }
        this.panel_createRoom.SetActive(false);
    }

    /// <summary>
    /// Instantiates a room-bar prefab under roomBarParaent and links its drag component to the room
    /// scroll view, so dragging a bar scrolls the list. It fills the bar with room data, using an
    /// AI count of 0 that OnReceivedRoomListUpdate then overwrites with AINum. It wires the bar's
    /// button to clickJoinRoom and records the bar in roomBarList so later updates can destroy or
    /// refresh it.
    /// </summary>
    public void createOneRoomBar(float posY, string roomDisplayName, int playerNum, string roomID, byte mapID, byte gameMode, int roomMaxPlayerNum)
    {
        GameObject roomBar = UnityEngine.Object.Instantiate(this.oneRoomBarGO, new Vector3(0f, posY, 0f), Quaternion.identity) as GameObject;
        // Assigning the parent keeps the world position, so local position and scale are reset
        // afterwards to place the bar at posY in the list's own space.
        roomBar.transform.parent = this.roomBarParaent;
        roomBar.transform.localPosition = new Vector3(0f, posY, 0f);
        roomBar.transform.localScale = new Vector3(1f, 1f, 1f);
        ((UIDragScrollView)roomBar.GetComponent(typeof(UIDragScrollView))).scrollView = this.roomScrollView;
        OneRoomBarInLobby oneRoomBarInLobby = (OneRoomBarInLobby)roomBar.GetComponent(typeof(OneRoomBarInLobby));
        oneRoomBarInLobby.setOneRoomBar(roomDisplayName, playerNum, 0, roomID, mapID, gameMode, roomMaxPlayerNum);
        UIButton uibutton = (UIButton)roomBar.GetComponent(typeof(UIButton));
        EventDelegate.Add(uibutton.onClick, new EventDelegate.Callback(this.clickJoinRoom));
        this.roomBarList.Add(roomBar);
    }

    private void OnJoinedLobby()
    {
        print("Joined master server");
    }

    /// <summary>
    /// Photon calls this when a join or create succeeds. It reads the room's MapID and maps it to a
    /// scene name with a 1-based index: MapID 1 picks MAPS_SCENE_NAME[0], so MapID must be at least
    /// 1. It then enables the battle UI, hides map selection and starts LoadMap.
    /// </summary>
    private void OnJoinedRoom()
    {
        print("Joined room: " + PhotonNetwork.room.name);
        print("777777777 Joined room: " + PhotonNetwork.room.name);
        LobbyUIControl.connectingToRoom = true;
        // Custom properties come back as object, so this cast requires MapID to have been stored
        // as a byte; any other type throws InvalidCastException.
        byte mapID = (byte)PhotonNetwork.room.customProperties["MapID"];
        string sceneName = GameConst.MAPS_SCENE_NAME[mapID - 1];
        this.battleUIControl.enabled = true;
        this.panel_selectMap.SetActive(false);
        this.battleUIControl.showEnterBattle();
        base.StartCoroutine(this.LoadMap(sceneName));
        // Randomized the same way as in clickJoinRoom, and here it also covers rooms entered by
        // quick join or by creation.
        PhotonNetwork.playerName = GamePlayerInfo.myBaiscInfo.playerName.Trim() + "WWWt" + UnityEngine.Random.Range(100, 10000000);
    }

    /// <summary>
    /// OnLeftRoom and the three failure callbacks below undo join state the same way. They clear
    /// connectingToRoom, disable and hide the battle UI, and re-enable the lobby audio listener
    /// that LoadMap switched off. The failure callbacks also show a three-second message.
    /// </summary>
    private void OnLeftRoom()
    {
        LobbyUIControl.connectingToRoom = false;
        this.battleUIControl.enabled = false;
        this.battleUIControl.panel_battle.SetActive(false);
        this.ngui_audioListener.enabled = true;
    }

    private void OnPhotonJoinRoomFailed()
    {
        print("Failed on connecting to room");
        LobbyUIControl.connectingToRoom = false;
        this.battleUIControl.enabled = false;
        this.battleUIControl.panel_battle.SetActive(false);
        this.ngui_audioListener.enabled = true;
        this.maskUIControl.showMask("加入房间失败，请重试", false, 3f);
    }

    /// <summary>
    /// PUN raises this when JoinRandomRoom finds no joinable room.
    /// </summary>
    private void OnPhotonRandomJoinFailed()
    {
        print("OnPhotonRandomJoinFailed");
        LobbyUIControl.connectingToRoom = false;
        this.battleUIControl.enabled = false;
        this.battleUIControl.panel_battle.SetActive(false);
        this.ngui_audioListener.enabled = true;
        this.maskUIControl.showMask("快速加入房间失败，请重试", false, 3f);
    }

    private void OnPhotonCreateRoomFailed()
    {
        print("Failed on creating room");
        LobbyUIControl.connectingToRoom = false;
        this.battleUIControl.enabled = false;
        this.battleUIControl.panel_battle.SetActive(false);
        this.ngui_audioListener.enabled = true;
        this.maskUIControl.showMask("创建房间失败，请重试", false, 3f);
    }

    private void OnPhotonPlayerConnected()
    {
        print("Player connected");
    }

    /// <summary>
    /// On connecting, any room still held is left, which leads Photon to call OnLeftRoom and its
    /// cleanup. connectingToRoom is then cleared.
    /// </summary>
    private void OnConnectedToPhoton()
    {
        print("We connected to Photon Cloud");
        if (PhotonNetwork.room != null)
        {
            PhotonNetwork.LeaveRoom();
        }
        LobbyUIControl.connectingToRoom = false;
    }

    /// <summary>
    /// Hides the battle UI and restores the audio listener. Unlike the failure callbacks, it leaves
    /// connectingToRoom unchanged.
    /// </summary>
    private void OnDisconnectedFromPhoton()
    {
        print("OnDisconnectedFromPhoton");
        this.battleUIControl.enabled = false;
        this.battleUIControl.panel_battle.SetActive(false);
        this.ngui_audioListener.enabled = true;
        this.maskUIControl.showMask("网络连接中...", false, 3f);
    }

    /// <summary>
    /// Rebuilds the list on each Photon room-list update. It destroys all existing bars, creates
    /// one bar per room, then refills every bar with its room's display name, player count, AINum,
    /// name, MapID, GameMode and max players. A missing property or a wrong type throws; the
    /// exception is caught and printed, and the list stays partly built.
    /// </summary>
    private void OnReceivedRoomListUpdate()
    {
        print("OnReceivedRoomListUpdate 77777777777777");
        this.allRooms = PhotonNetwork.GetRoomList();
        // When a list arrives, the bars are cleared first, so roomBarList starts empty below. Bar
        // indexes then line up one-to-one with allRooms in the refill loop. A null list leaves the
        // old bars untouched.
        if (this.allRooms != null)
        {
            for (int i = 0; i < this.roomBarList.Count; i++)
            {
                UnityEngine.Object.Destroy(this.roomBarList[i]);
            }
            this.roomBarList.Clear();
        }
        try
        {
            if (this.allRooms != null && this.allRooms.Length > 0)
            {
                if (this.roomBarList.Count < this.allRooms.Length)
                {
                    for (int j = 0; j < this.allRooms.Length; j++)
                    {
                        if (j >= this.roomBarList.Count)
                        {
                            // Bars step down by 85 units: room 0 sits at y 0, room 1 at 85 and
                            // room 2 at 170.
                            this.createOneRoomBar(j * 85, (string)this.allRooms[j].customProperties["RoomDisplayName"], this.allRooms[j].playerCount, this.allRooms[j].name, (byte)this.allRooms[j].customProperties["MapID"], (byte)this.allRooms[j].customProperties["GameMode"], this.allRooms[j].maxPlayers);
                        }
                    }
                }
                else if (this.roomBarList.Count > this.allRooms.Length)
                {
                    for (int k = 0; k < this.roomBarList.Count; k++)
                    {
                        if (k >= this.allRooms.Length)
                        {
                            UnityEngine.Object.Destroy(this.roomBarList[k]);
                            this.roomBarList.RemoveAt(k);
                        }
                    }
                }
                int roomIndex = 0;
                foreach (RoomInfo roomInfo in this.allRooms)
                {
                    if (this.allRooms.Length > 0)
                    {
                        OneRoomBarInLobby oneRoomBarInLobby = (OneRoomBarInLobby)this.roomBarList[roomIndex].GetComponent(typeof(OneRoomBarInLobby));
                        // AINum must be an int property, while MapID and GameMode must be bytes. A
                        // room lacking AINum stops the loop here, after its bar has already been
                        // created.
                        oneRoomBarInLobby.setOneRoomBar((string)this.allRooms[roomIndex].customProperties["RoomDisplayName"], this.allRooms[roomIndex].playerCount, (int)this.allRooms[roomIndex].customProperties["AINum"], this.allRooms[roomIndex].name, (byte)this.allRooms[roomIndex].customProperties["MapID"], (byte)this.allRooms[roomIndex].customProperties["GameMode"], this.allRooms[roomIndex].maxPlayers);
                        roomIndex++;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            print("ex " + ex.ToString());
        }
    }

    /// <summary>
    /// This variant keeps existing bars. It re-reads the room list only when none is cached or when
    /// the server's room count differs from the cached count. It then adds bars for extra rooms or
    /// removes trailing ones, and refills every bar by index from the cached list.
    /// </summary>
    private void OnReceivedRoomListUpdate_old()
    {
        print("OnReceivedRoomListUpdate 77777777777777");
        if (this.allRooms == null)
        {
            this.allRooms = PhotonNetwork.GetRoomList();
        }
        if (this.allRooms != null && PhotonNetwork.connected && this.allRooms.Length != PhotonNetwork.GetRoomList().Length)
        {
            this.allRooms = PhotonNetwork.GetRoomList();
        }
        try
        {
            if (this.allRooms != null && this.allRooms.Length > 0)
            {
                if (this.roomBarList.Count < this.allRooms.Length)
                {
                    for (int i = 0; i < this.allRooms.Length; i++)
                    {
                        if (i >= this.roomBarList.Count)
                        {
                            print("createOneRoomBar 1111111111");
                            this.createOneRoomBar(i * 85, (string)this.allRooms[i].customProperties["RoomDisplayName"], this.allRooms[i].playerCount, this.allRooms[i].name, (byte)this.allRooms[i].customProperties["MapID"], (byte)this.allRooms[i].customProperties["GameMode"], this.allRooms[i].maxPlayers);
                        }
                    }
                }
                else if (this.roomBarList.Count > this.allRooms.Length)
                {
                    for (int j = 0; j < this.roomBarList.Count; j++)
                    {
                        if (j >= this.allRooms.Length)
                        {
                            UnityEngine.Object.Destroy(this.roomBarList[j]);
                            this.roomBarList.RemoveAt(j);
                        }
                    }
                }
                int roomIndex = 0;
                foreach (RoomInfo roomInfo in this.allRooms)
                {
                    if (this.allRooms.Length > 0)
                    {
                        OneRoomBarInLobby oneRoomBarInLobby = (OneRoomBarInLobby)this.roomBarList[roomIndex].GetComponent(typeof(OneRoomBarInLobby));
                        oneRoomBarInLobby.setOneRoomBar((string)this.allRooms[roomIndex].customProperties["RoomDisplayName"], this.allRooms[roomIndex].playerCount, (int)this.allRooms[roomIndex].customProperties["AINum"], this.allRooms[roomIndex].name, (byte)this.allRooms[roomIndex].customProperties["MapID"], (byte)this.allRooms[roomIndex].customProperties["GameMode"], this.allRooms[roomIndex].maxPlayers);
                        roomIndex++;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            print("ex " + ex.ToString());
        }
    }

    /// <summary>
    /// Coroutine started from OnJoinedRoom. It mutes the lobby's audio listener and pauses Photon's
    /// message queue so incoming RPCs and instantiations wait until the battle scene exists. It
    /// waits one second, loads the scene asynchronously at high background priority and then
    /// resumes the queue. Afterwards it clears old team-selection bars, splits players into team 1
    /// and team 2 name lists, and passes them with the room's MapID and GameMode to the battle UI.
    /// </summary>
    private System.Collections.IEnumerator LoadMap(string sceneName)
    {
        this.ngui_audioListener.enabled = false;
        LobbyUIControl.connectingToRoom = true;
        PhotonNetwork.isMessageQueueRunning = false;
        yield return new WaitForSeconds(1f);
        Application.backgroundLoadingPriority = ThreadPriority.High;
        AsyncOperation async = Application.LoadLevelAsync(sceneName);
        // Yielding the AsyncOperation resumes the coroutine only when the scene load finishes.
        // This component must survive that load, or the remaining steps never run.
        yield return async;
        PhotonNetwork.isMessageQueueRunning = true;
        this.maskUIControl.dismissMask();
        this.battleUIControl.initLocalPlayerData();
        GameObject[] bars_selectTeam = GameObject.FindGameObjectsWithTag("barSelectTeam");
        for (int i = 0; i < bars_selectTeam.Length; i++)
        {
            UnityEngine.Object.Destroy(bars_selectTeam[i]);
        }
        List<string> cTeamPlayerNames = new List<string>();
        List<string> tTeamPlayerNames = new List<string>();
        // Players without a TeamID are left out of both lists, as are team IDs other than 1 and 2.
        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            object teamID = PhotonNetwork.playerList[i].customProperties["TeamID"];
            if (teamID != null && (byte)teamID == 1)
            {
                cTeamPlayerNames.Add(PhotonNetwork.playerList[i].name);
            }
            if (teamID != null && (byte)teamID == 2)
            {
                tTeamPlayerNames.Add(PhotonNetwork.playerList[i].name);
            }
        }
        print("room player num " + PhotonNetwork.playerList.Length + ":" + PhotonNetwork.room.maxPlayers);
        string[] cPlayerNames = null;
        string[] tPlayerNames = null;
        // A team with no players is passed to setSelectTeamInfo as null rather than as an empty
        // array.
        if (cTeamPlayerNames.Count > 0)
        {
            cPlayerNames = cTeamPlayerNames.ToArray();
        }
        if (tTeamPlayerNames.Count > 0)
        {
            tPlayerNames = tTeamPlayerNames.ToArray();
        }
        this.battleUIControl.setEnterMap((byte)PhotonNetwork.room.customProperties["MapID"], (byte)PhotonNetwork.room.customProperties["GameMode"]);
        this.battleUIControl.setSelectTeamInfo((byte)PhotonNetwork.room.customProperties["MapID"], cPlayerNames, tPlayerNames);
        if (this.panel_lobby.activeSelf)
        {
            this.panel_lobby.SetActive(false);
        }
        Debug.Log("Loading complete");
    }

    /// <summary>
    /// Timer callback scheduled in Start. It counts players whose TeamID is byte 1 into police_Num
    /// and byte 2 into bandit_Num, skips players with no TeamID, and passes both counts on.
    /// </summary>
    public void auto_check_Team_Situation()
    {
        this.police_Num = 0;
        this.bandit_Num = 0;
        for (int i = 0; i < PhotonNetwork.playerList.Length; i++)
        {
            if (PhotonNetwork.playerList[i].customProperties["TeamID"] != null)
            {
                if ((byte)PhotonNetwork.playerList[i].customProperties["TeamID"] == 1)
                {
                    this.police_Num++;
                }
                if ((byte)PhotonNetwork.playerList[i].customProperties["TeamID"] == 2)
                {
                    this.bandit_Num++;
                }
            }
        }
        this.decide__show_police_Or_bandit(this.police_Num, this.bandit_Num);
    }

    /// <summary>
    /// Maps team balance to a panel type: equal counts give 1, more team 1 players give 22, and
    /// more team 2 players give 11. For example, 3 against 2 gives 22 and 0 against 0 gives 1;
    /// every pair of counts matches exactly one branch.
    /// </summary>
    private void decide__show_police_Or_bandit(int _police_Num, int _bandit_Num)
    {
        if (_police_Num == _bandit_Num)
        {
            this.panel_zhenYin_ctrl.current_type = 1;
        }
        else if (_police_Num > _bandit_Num)
        {
            this.panel_zhenYin_ctrl.current_type = 22;
        }
        else if (_bandit_Num > _police_Num)
        {
            this.panel_zhenYin_ctrl.current_type = 11;
        }
    }

    /// <summary>
    /// Set in Start, so the most recently started LobbyUIControl is the one exposed.
    /// </summary>
    public static LobbyUIControl instance;

    public Panel_ZhenYin panel_zhenYin_ctrl;

    public GameObject panel_selectLobby;

    public GameObject panel_lobby;

    public GameObject panel_createRoom;

    public GameObject panel_selectMap;

    public GameObject panel_battle;

    public GameObject titleZommbieMode;

    public GameObject titleMultiplayerMode;

    public MaskUIControl maskUIControl;

    public SelectMapUIControl selectMapUIControl;

    public UIInput input_roomName;

    public GameObject oneRoomBarGO;

    public Transform roomBarParaent;

    public UIScrollView roomScrollView;

    /// <summary>
    /// Bars currently shown, in the same order as allRooms after an update.
    /// </summary>
    public List<GameObject> roomBarList = new List<GameObject>();

    /// <summary>
    /// Latest room list from Photon, taken in Start and on room-list updates.
    /// </summary>
    private RoomInfo[] allRooms;

    /// <summary>
    /// Both are written by clickCreateRoomConfirm and are static, so other components can read them
    /// without a reference to this one.
    /// </summary>
    public static string createRoomName = string.Empty;

    public static string createRoomID = string.Empty;

    /// <summary>
    /// True from a join request or a joined room until a join failure, OnLeftRoom or a reconnection
    /// clears it.
    /// </summary>
    public static bool connectingToRoom = false;

    public BattleUIControl battleUIControl;

    public AudioListener ngui_audioListener;

    public AIGlobeControl aiGlobeControl;

    /// <summary>
    /// Per-team counts from the latest timer tick.
    /// </summary>
    public int police_Num;

    public int bandit_Num;

    /// <summary>
    /// Repeat period in seconds for auto_check_Team_Situation. InvokeRepeating reads it once in
    /// Start, so later changes have no effect.
    /// </summary>
    private float time_interval = 1f;
}
