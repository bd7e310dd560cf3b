/*
 * Runs the game's HTTP traffic through Unity WWW requests, each paired with a coroutine that waits
 * for the reply and writes the parsed fields into static pools, GamePlayerInfo, ServerConfigData
 * or UI controllers. Startup is ordered: a base URL is fetched from the first mirror in
 * baseWebServerForIP that answers, and that success starts eight configuration downloads built on
 * it. Update polls the static success flags each frame and keeps the login panel behind the
 * loading mask until all are set. Account, shop and stats requests build their URLs from
 * ServerConfigData._Instance.webServerURL, which this class sets when the server config parses.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using CS2WebServer.DataStruct;

//基础功能：以下的所有功能都是需要从服务器获取数据和配置后才能的出功能或数据
//获取公告、获取服务器基础配置、获取各种来自服务器的资料
//检测区域服务器IP并取得

//各种网页应该返回的数据组合：1;\r\n = ok!, 0;\r\n = err
	
public class WebLogic : MonoBehaviour {
	/// <summary>
	/// Banner that is activated when a notice reply arrives; lab_notice inside it carries the text
	/// that scrolls across the screen.
	/// </summary>
	public GameObject panel_notice;
	public UILabel lab_notice;
	
	/// <summary>
	/// Base URL for the cs2TestConfig.txt probe in Start. A failed request, or a reply that is
	/// exactly ForbidenLogin after trimming, sets isForbidenLogin.
	/// </summary>
	public string testStrURL;
	/// <summary>
	/// Set to true in this class but never cleared by it, and being static it keeps its value for
	/// the whole run.
	/// </summary>
	public static bool isForbidenLogin;
	
	/// <summary>
	/// Mirror base URLs, tried in array order for readCS2IP.txt. tryDownloadIPCount indexes the
	/// next one to try, and an empty array means no request is ever made.
	/// </summary>
	public string[] baseWebServerForIP;
	
	/// <summary>
	/// Base URL for every configuration file and lobby room list. It is replaced by the trimmed,
	/// URL-unescaped body of readCS2IP.txt once a mirror answers, and requests made before then use
	/// the initial value.
	/// </summary>
	public static string baseConfigSIP = "http://203.0.113.10:8098";
	/// <summary>
	/// Last notice body seen, trimmed. Each new notice reply is compared with it to decide whether
	/// isNeedShowNewNotice is raised.
	/// </summary>
	public static string noticeContent = string.Empty;
	
	/// <summary>
	/// Index into baseWebServerForIP of the next mirror to request. It moves forward when a request
	/// starts, not when it fails, and goes back to 0 on success or in resetDownloadBaseIP.
	/// </summary>
	public static int tryDownloadIPCount;	
	/// <summary>
	/// Time.time of the last mirror request. startDownloadBaseIP waits 6 seconds after it before
	/// trying the next mirror unless a quick check is asked for.
	/// </summary>
	public static float lastCheckDownloadIPTime = 0.0f;
	/// <summary>
	/// Set true only when a mirror returns the base URL. While it is false, Update keeps calling
	/// startDownloadBaseIP and hides the panels.
	/// </summary>
	public static bool isDowloadBaseIPOK = false;
	public static bool isDowloadSConfigOK = false;
	
	/// <summary>
	/// Raised when a notice differs from noticeContent; this class sets it but never clears it.
	/// </summary>
	public static bool isNeedShowNewNotice;
	
	/// <summary>
	/// Per-resource timestamps for throttling. Each start method compares Time.time with its own
	/// field and skips the request if too little time has passed, unless isQuickCheck is true. The
	/// notice waits 1200 seconds (60 * 20), the room list 15 seconds, and the other resources 10
	/// seconds.
	/// </summary>
	public static float lastCheckNoticeTime = 0.0f;
	public static float lastCheckGSConfigTime = 0.0f;
	public static float lastCheckMonsterDataTime = 0.0f;
	public static float lastCheckItemDataTime = 0.0f;
	public static float lastCheckVIPDataTime = 0.0f;
	public static float lastCheckWeaponDataTime = 0.0f;
	public static float lastCheckAIGlobeDataTime = 0.0f;
	public static float lastCheckAIDataTime = 0.0f;
	public static float lastCheckVRoomListTime = 0.0f;
	
	/// <summary>
	/// One flag per startup resource. Each is set true by its reply handler on success and false on
	/// a network error. Update needs all of them true before the mask goes away and the login panel
	/// appears.
	/// </summary>
	public static bool isReadNoticeSuccess = false;
	public static bool isReadGSConfigSuccess = false;
	public static bool isReadMonsterDataSuccess = false;
	public static bool isReadItemDataSuccess = false;
	public static bool isReadVIPDataSuccess = false;
	public static bool isReadWeaponDataSuccess = false;
	public static bool isReadAIGlobeDataSuccess = false;
	public static bool isReadAIDataSuccess = false;

	/// <summary>
	/// Set by WaitForWWWLogin: true on a result of 1 and false on any other result. A network error
	/// leaves it unchanged.
	/// </summary>
	public static bool isLoginSuccess = false;
	
	/// <summary>
	/// UI controllers that the reply handlers push results into; none of them is assigned in this
	/// class.
	/// </summary>
	public DialogControl dialogControl;
	public LoginUIControl loginUIControl;
	public BillboardUIControl billboardUIControl;
	public OtherPlayerUIControl otherPlayerUIControl;
	public ItemUIControl itemUIControl;
	public MaskUIControl maskUIControl;
	public ShopUIControl shopUIControl;
	
    /// <summary>
    /// Panels that Update forces inactive while startup data is incomplete, so no screen can be
    /// used until every resource has loaded.
    /// </summary>
    public GameObject panel_login;
	public GameObject panel_battle;
	public GameObject panel_billboard;
	public GameObject panel_createRoom;
	public GameObject panel_help;
	public GameObject panel_lobby;
	public GameObject panel_mainMenu;
	public GameObject panel_modifyName;
	public GameObject panel_selectLobby;
	public GameObject panel_selectMap;
	public GameObject panel_setup;
	public GameObject panel_shop;
	
	/// <summary>
	/// Guards the reveal in Update, so dismissMask and panel_login.SetActive(true) run once per
	/// complete load. resetDownloadBaseIP clears it so another reveal can happen.
	/// </summary>
	private bool isDismissMask;
	
	/// <summary>
	/// Login UI reference used only by the guns-info handler; every other handler uses
	/// loginUIControl.
	/// </summary>
	public LoginUIControl LoginUI_ctrl;
	
	/// <summary>
	/// Keeps this object, shows the loading mask, fires the login-permission probe, and sends the
	/// first mirror request with quickCheck true so the 6-second throttle cannot hold it back. The
	/// login panel stays hidden until Update sees every resource loaded.
	/// </summary>
	void Start () {
		
		print ("WebLogic start");
		// The GameObject survives scene loads, so coroutines started here keep running across
		// scene changes.
		DontDestroyOnLoad(this);
		
		maskUIControl.showMask("服务器基础数据加载中",true);
		
		WWW www;
		www = new WWW(testStrURL + "/cs2TestConfig.txt");
		// The probe runs alongside the mirror download; nothing in this class waits for it before
		// showing the login panel.
		StartCoroutine(WaitForWWWTest(www));
		
		startDownloadBaseIP(true);
		
		panel_login.SetActive(false);
	}
	
	/// <summary>
	/// Runs each frame. It retries the mirror download (throttled to 6 seconds) until the base URL
	/// arrives, refreshes the notice every 20 minutes once one has loaded, and reveals the login
	/// panel once everything has loaded. Otherwise it hides every panel and restores the mask.
	/// </summary>
	void Update () {
		
		startDownloadBaseIP(false);
		// Only a notice that has already been read successfully enables this timed refresh, so a
		// failed first read is not retried from Update; resetReadGameServerConfig is the path
		// back.
		if (isReadNoticeSuccess)
		{
			startReadNotice(false);
		}
		
		// Reveal step. It runs once when the base URL and all eight resources are in, because
		// isDismissMask is set inside the same block.
		if (isDowloadBaseIPOK && isReadNoticeSuccess 
			&& isReadGSConfigSuccess 
			&& isReadMonsterDataSuccess
			&& isReadItemDataSuccess
			&& isReadVIPDataSuccess
			&& isReadWeaponDataSuccess
			&& isReadAIGlobeDataSuccess
			&& isReadAIDataSuccess
			&& !isDismissMask)
		{
			maskUIControl.dismissMask();
			panel_login.SetActive(true);
			isDismissMask = true;
		}
		
		// Hiding step, checked every frame. It runs if the base URL is missing, or if any of the
		// six later resources is unread. The notice and server-config flags trigger it only when
		// both are false.
		if (!isDowloadBaseIPOK
			|| (!isReadNoticeSuccess && !isReadGSConfigSuccess)
			|| !isReadMonsterDataSuccess
			|| !isReadItemDataSuccess
			|| !isReadVIPDataSuccess
			|| !isReadWeaponDataSuccess
			|| !isReadAIGlobeDataSuccess
			|| !isReadAIDataSuccess)
		{
			
			if (panel_login.activeSelf)
			{
				panel_login.SetActive(false);
			}
			
			if (panel_battle.activeSelf)
			{
				panel_battle.SetActive(false);
				
			}
			if (panel_billboard.activeSelf)
			{
				panel_billboard.SetActive(false);
				
			}
			if (panel_createRoom.activeSelf)
			{
				panel_createRoom.SetActive(false);
				
			}
			if (panel_help.activeSelf)
			{
				panel_help.SetActive(false);
			}
			
			if (panel_lobby.activeSelf)
			{
				panel_lobby.SetActive(false);
				
			}
			if (panel_mainMenu.activeSelf)
			{
				panel_mainMenu.SetActive(false);
				
			}
			if (panel_modifyName.activeSelf)
			{
				panel_modifyName.SetActive(false);
				
			}
			
			if (panel_selectLobby.activeSelf)
			{
				panel_selectLobby.SetActive(false);
				
			}
			if (panel_selectMap.activeSelf)
			{
				panel_selectMap.SetActive(false);
				
			}
			if (panel_setup.activeSelf)
			{
				panel_setup.SetActive(false);
			}
			
			if (panel_shop.activeSelf)
			{
				panel_shop.SetActive(false);
				
			}
			
			
			// Checking isShowMaskNow first means showMask is called only when the mask is not
			// already up, not on every frame of the hiding step.
			if (!MaskUIControl.isShowMaskNow)
			{
				maskUIControl.showMask("服务器基础数据加载中",true);
			}
			
		}
		
	}
	
	/// <summary>
	/// Awaits the login-permission probe. A network error sets isForbidenLogin, and so does a body
	/// equal to ForbidenLogin after trimming; any other body leaves the flag as it was.
	/// </summary>
	IEnumerator WaitForWWWTest(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			isForbidenLogin = true;
		}
		else
		{
			if (www.text.Trim().Equals("ForbidenLogin"))
			{
				isForbidenLogin = true;
			}
		}
	}
	
	
	/// <summary>
	/// Requests the mirror at tryDownloadIPCount when the base URL is still missing and either 6
	/// seconds have passed since the last attempt or quickCheck is true. After every mirror has
	/// been tried, the count stays at the array length and nothing more is sent until
	/// resetDownloadBaseIP sets it back to 0.
	/// </summary>
	public void startDownloadBaseIP(bool quickCheck)
	{
		
		if (!isDowloadBaseIPOK
			&& (Time.time - lastCheckDownloadIPTime >= 6.0f || quickCheck) )
		{
			if (tryDownloadIPCount < baseWebServerForIP.Length)
			{
				
				WWW www;
				www = new WWW(baseWebServerForIP[tryDownloadIPCount] + "/readCS2IP.txt");
				print ("startDownloadBaseIP");
				StartCoroutine(WaitForWWWDownloadBaseIP(www));
				// The timestamp and index move as the request starts, so the next mirror is tried
				// after 6 seconds even if this reply is still pending. With three mirrors that
				// never answer, Update issues attempts at about 0, 6 and 12 seconds.
				lastCheckDownloadIPTime = Time.time;
				
				tryDownloadIPCount ++;
			}
			
		}
		
	}
	
	/// <summary>
	/// Restarts startup from the first mirror. It clears the base-URL flag, the dialog state, the
	/// reveal guard and seven resource flags, then sends a request at once.
	/// </summary>
	public void resetDownloadBaseIP()
	{
		isDowloadBaseIPOK = false;
		tryDownloadIPCount = 0;
		// Backdating by 10 seconds, more than the 6-second throttle, removes any wait left by an
		// earlier attempt; the quick call below then records the new time.
		lastCheckDownloadIPTime = Time.time - 10.0f;
		
		DialogControl.dialogST = DialogControl.DIALOG_ST_NONE;
		isDismissMask = false;
		
		isReadGSConfigSuccess = false;
		isReadMonsterDataSuccess = false;
		isReadItemDataSuccess = false;
		isReadVIPDataSuccess = false;
		isReadWeaponDataSuccess = false;
		isReadAIGlobeDataSuccess = false;
		isReadAIDataSuccess = false;
		
		startDownloadBaseIP(true);
		
	}
	
	/// <summary>
	/// Handles a mirror reply. On success, the trimmed, URL-unescaped body becomes baseConfigSIP
	/// and all eight resource downloads start at once. On error, it may start the next mirror right
	/// away if the 6-second throttle has expired, and it reports failure only when the index has
	/// reached the end of the list.
	/// </summary>
	IEnumerator WaitForWWWDownloadBaseIP(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			startDownloadBaseIP(false);
			isDowloadBaseIPOK = false;
			// Example with three mirrors: when the third request fails, tryDownloadIPCount is
			// already 3, so the call above sends nothing. This branch then sets the base-IP error
			// state, shows its dialog and dismisses the mask.
			if (tryDownloadIPCount >= baseWebServerForIP.Length)
			{
				print("err: no base ip get");
				DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_BASEIP;
				dialogControl.showReadBaseIPErrDialog();
				maskUIControl.dismissMask();
			}
		}
		else
		{
			isDowloadBaseIPOK = true;
			// Resetting the index lets any later download cycle start again from the first mirror.
			tryDownloadIPCount = 0;
			baseConfigSIP = WWW.UnEscapeURL(www.text.Trim());
			print("read ok = " + baseConfigSIP);
			// quickCheck true bypasses every per-resource throttle, so all eight requests go out
			// in this frame.
			startReadGameServerConfig(true);
		}
	}
	
	//正式读数据之前需要先检测基础IP
	public void startReadGameServerConfig(bool quickCheck)
	{
		//公告
		startReadNotice(quickCheck);
		
		//服务器配置
		startReadGameServerBasicConfig(quickCheck);
		
		//怪物波数数据
		startReadMonsterWaveData(quickCheck);
		
		//物品数据
		startReadItemData(quickCheck);
		
		// VIP 数据
		startReadVIPData(quickCheck);
		
		// 武器数据
		startReadWeaponData(quickCheck);
		
		// AI数据
		startReadAIGlobeData(quickCheck);
		// The eight requests run at the same time and their replies can land in any order. Each
		// reply sets only its own success flag, and Update checks the flags as a set.
		startReadAIData(quickCheck);
		
	}
	
	/// <summary>
	/// Retries the eight resource downloads after a failure dialog. Without a base URL it falls
	/// back to the full mirror sequence, because every resource URL is built from baseConfigSIP.
	/// Otherwise it clears the dialog state and all eight flags, resends with quickCheck true, and
	/// shows the mask again.
	/// </summary>
	public void resetReadGameServerConfig()
	{
		
		if (!isDowloadBaseIPOK)
		{
			resetDownloadBaseIP();
			return;
		}
		
		DialogControl.dialogST = DialogControl.DIALOG_ST_NONE;
		maskUIControl.dismissMask();
		
		isReadNoticeSuccess = false;
		isReadGSConfigSuccess = false;
		isReadMonsterDataSuccess = false;
		isReadItemDataSuccess = false;
		isReadVIPDataSuccess = false;
		isReadWeaponDataSuccess = false;
		isReadAIGlobeDataSuccess = false;
		isReadAIDataSuccess = false;
		
		startReadGameServerConfig(true);
		
		maskUIControl.showMask("服务器基础数据加载中",true);
	}
	
	/// <summary>
	/// Requests CSNotice.txt from baseConfigSIP at most once per 1200 seconds unless isQuickCheck
	/// is true. The timestamp is recorded when the request starts, so a slow or failed reply still
	/// counts toward the wait.
	/// </summary>
	public void startReadNotice(bool isQuickCheck)
	{
		if (Time.time - lastCheckNoticeTime >= 60.0f * 20.0f || isQuickCheck)
		{
			WWW www;
			www = new WWW(baseConfigSIP + "/CSNotice.txt");
			StartCoroutine(WaitForWWWReadNotice(www));
			lastCheckNoticeTime = Time.time;
		}
	}	
	
	/// <summary>
	/// Same throttle pattern with a 10-second window. The start methods below differ from this one
	/// only in file name, timestamp field and reply handler.
	/// </summary>
	public void startReadGameServerBasicConfig(bool isQuickCheck)
	{
		if (Time.time - lastCheckGSConfigTime >= 10.0f || isQuickCheck)
		{
			WWW www;
			www = new WWW(baseConfigSIP + "/GetServerConfig.txt");
			StartCoroutine(WaitForWWWReadGameServerConfig(www));
			lastCheckGSConfigTime = Time.time;
		}
	}
	
	public void startReadMonsterWaveData(bool isQuickCheck)
	{
		if (Time.time - lastCheckMonsterDataTime >= 10.0f || isQuickCheck)
		{
			WWW www;
			www = new WWW(baseConfigSIP + "/MonsterWaveData.txt");
			StartCoroutine(WaitForWWWReadMonsterWaveData(www));
			lastCheckMonsterDataTime = Time.time;
		}
	}
	
	
	public void startReadItemData(bool isQuickCheck)
	{
		if (Time.time - lastCheckItemDataTime >= 10.0f || isQuickCheck)
		{
			WWW www;
			www = new WWW(baseConfigSIP + "/ItemData.txt");
			StartCoroutine(WaitForWWWReadItemData(www));
			lastCheckItemDataTime = Time.time;
		}
	}
	
	
	public void startReadVIPData(bool isQuickCheck)
	{
		if (Time.time - lastCheckVIPDataTime >= 10.0f || isQuickCheck)
		{
			WWW www;
			www = new WWW(baseConfigSIP + "/VIPData.txt");
			StartCoroutine(WaitForWWWReadVIPData(www));
			lastCheckVIPDataTime = Time.time;
		}
	}
	
	
	public void startReadWeaponData(bool isQuickCheck)
	{
		if (Time.time - lastCheckWeaponDataTime >= 10.0f || isQuickCheck)
		{
			WWW www;
			www = new WWW(baseConfigSIP + "/WeaponData.txt");
			StartCoroutine(WaitForWWWReadWeaponData(www));
			lastCheckWeaponDataTime = Time.time;
		}
	}
	
	public void startReadAIGlobeData(bool isQuickCheck)
	{
		if (Time.time - lastCheckAIGlobeDataTime >= 10.0f || isQuickCheck)
		{
			WWW www;
			www = new WWW(baseConfigSIP + "/AIGolbeData.txt");
			StartCoroutine(WaitForWWWReadAIGlobeData(www));
			lastCheckAIGlobeDataTime = Time.time;
		}
	}
	
	
	public void startReadAIData(bool isQuickCheck)
	{
		if (Time.time - lastCheckAIDataTime >= 10.0f || isQuickCheck)
		{
			WWW www;
			www = new WWW(baseConfigSIP + "/AIData.txt");
			StartCoroutine(WaitForWWWReadAIData(www));
			lastCheckAIDataTime = Time.time;
		}
	}
	
	
	/// <summary>
	/// Handles the notice reply. An error sets the notice dialog state, shows the config error
	/// dialog and clears the flag. On success the banner is shown, and the URL-unescaped UTF-8 text
	/// is placed past the right edge and tweened left until it is past the left edge.
	/// </summary>
	IEnumerator WaitForWWWReadNotice(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_NOTICE;
			dialogControl.showReadServerConfigErrDialog();
			isReadNoticeSuccess = false;
			maskUIControl.dismissMask();
		}else
		{
			print("read notice");
			
			panel_notice.SetActive(true);
			lab_notice.text = WWW.UnEscapeURL(www.text, System.Text.Encoding.UTF8);
			// Both ends scale with text length at 32 units per character. A 10-character notice on
			// an 800-wide screen starts at x = 800 + 10 * 32 = 1120 and moves to x = -(10 + 5) *
			// 32 = -480 over 12 seconds at constant speed, with y held at 325.
			lab_notice.transform.localPosition = new Vector3(Screen.width + lab_notice.text.Length * 32, 325, 0);
			Hashtable parameters = new Hashtable();
			parameters.Add("islocal", true);
			parameters.Add("x", -(lab_notice.text.Length + 5) * 32);
			parameters.Add("y", 325);
			parameters.Add("time", 12.0f);
			parameters.Add("looptype", iTween.LoopType.none);
			parameters.Add("easetype", iTween.EaseType.linear);
			// iTween invokes noticeMoveComplete by name when the single, non-looping move ends.
			parameters.Add("oncomplete", "noticeMoveComplete");
			iTween.MoveTo(lab_notice.gameObject, parameters);
				
			
			
			// The comparison uses the trimmed raw reply, while the label shows the unescaped text.
			// A change only in surrounding whitespace therefore does not raise
			// isNeedShowNewNotice.
			if (!noticeContent.Equals(www.text.Trim()))
			{
				isNeedShowNewNotice = true;
				noticeContent = www.text.Trim();
			}
			
			isReadNoticeSuccess = true;
			
			
		}
	}
	
	
	
	
	//游戏服务器配置，每行一项
	IEnumerator WaitForWWWReadGameServerConfig(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_SCONFIG;
			dialogControl.showReadServerConfigErrDialog();
			isReadGSConfigSuccess = false;
			maskUIControl.dismissMask();
		}
		else
		{
			print("read ok = " + www.text);
			
			string[] tmpStr;
			tmpStr = Tools.splitStrByLine(www.text);
			// A new ServerConfigData replaces the shared instance before parsing. Its fields are
			// filled from fixed entry positions 0 to 12 in the order written below. If there are
			// fewer than 13 entries, or a number fails Convert, an exception ends the coroutine
			// with isReadGSConfigSuccess still false and the partly filled instance left in place.
			ServerConfigData._Instance = new ServerConfigData();
			ServerConfigData._Instance.mainServerIPAndPort = tmpStr[0].Trim();
			ServerConfigData._Instance.childServersNum = Convert.ToInt32(tmpStr[1].Trim());
			ServerConfigData._Instance.childServersIPAndPort = tmpStr[2].Trim();
			ServerConfigData._Instance.childServersName = tmpStr[3].Trim();
			
			ServerConfigData._Instance.webServerURL = tmpStr[4].Trim();
			ServerConfigData._Instance.cdnServersURL = tmpStr [5].Trim ();
			
			ServerConfigData._Instance.channelsName = tmpStr[6].Trim();
			ServerConfigData._Instance.channelsURL = tmpStr[7].Trim();
			
			ServerConfigData._Instance.version = Convert.ToSingle(tmpStr[8].Trim());
			// Only the exact text 1 turns the force-update flag on; any other value, including 0,
			// leaves it off.
			if (tmpStr[9].Trim().Equals("1"))
			{
				ServerConfigData._Instance.isNeedForceUpdateClient = true;
			}
			else
			{
				ServerConfigData._Instance.isNeedForceUpdateClient = false;
			}
			
			ServerConfigData._Instance.checkPlayerNotPlayTimeNormal = Convert.ToSingle(tmpStr[10].Trim());
			ServerConfigData._Instance.checkPlayerNotPlayTimeGold = Convert.ToSingle(tmpStr[11].Trim());
			ServerConfigData._Instance.roomsNum = tmpStr[12].Trim();
			
			// The flag is raised before the child server list is parsed, so a malformed port below
			// throws after success has already been recorded.
			isReadGSConfigSuccess = true;
			
			//childServersIPAndPort=IP:端口|IP:端口|...
			GameConst.LIST_CHILD_SERVER_IP.Clear();
			// Both lists are rebuilt together, so index i of LIST_CHILD_SERVER_IP pairs with index
			// i of LIST_CHILD_SERVER_PORT. The list a:7000|b:7001 becomes [a, b] and [7000, 7001].
			// An entry with no colon is skipped, and anything after a second colon is ignored.
			GameConst.LIST_CHILD_SERVER_PORT.Clear();
			
			string[] tmpServerIPAndPorts;
			tmpServerIPAndPorts = ServerConfigData._Instance.childServersIPAndPort.Split('|');
			for (int i = 0; i < tmpServerIPAndPorts.Length; i++)
			{
				
				if (tmpServerIPAndPorts[i].Contains(":"))
				{
					string[] tmpAry = tmpServerIPAndPorts[i].Trim().Split(':');
					GameConst.LIST_CHILD_SERVER_IP.Add(tmpAry[0]);
					GameConst.LIST_CHILD_SERVER_PORT.Add(Convert.ToInt32(tmpAry[1]));
				}
			}
			
			// The force-update dialog appears only when the server flag is on and the version
			// differs from 3.3; with the flag off, a different version shows nothing.
			if (ServerConfigData._Instance.version != 3.3f
				&&ServerConfigData._Instance.isNeedForceUpdateClient)
			{
				DialogControl.dialogST = DialogControl.DIALOG_VERSION_OLD;
				dialogControl.showNewVersionNeedForceUpdate();
			}
			
		}
	}
	
	
	
	//波数|波数停留时间|1级怪物伤害|1级怪物血量|1级怪物移动速度|2级怪物伤害|2级怪物血量|2级怪物移动速度|金币掉落数量|怪物1比例|按玩家数生成怪物数量
	IEnumerator WaitForWWWReadMonsterWaveData(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_MONSTER;
			dialogControl.showReadServerConfigErrDialog();
			isReadMonsterDataSuccess = false;
			maskUIControl.dismissMask();
		}
		else
		{
			print("read ok = " + www.text);
			string[] tmpStr = Tools.splitStrByLine(www.text);
			
			// The pool is emptied first, so each reply replaces every wave instead of adding to
			// them. Each row needs 11 pipe-separated fields in the order listed above, and
			// waveLevel must fit a byte (0 to 255). A bad row throws, leaving the earlier rows in
			// the pool and the flag false.
			Pool_MonsterWave.monsterWaveDataList.Clear();
			for (int i = 0; i < tmpStr.Length; i++)
			{
				string[] tmpStr2;
				tmpStr2 = tmpStr[i].Split('|');
				MonsterOneWaveData monsterOneWaveData = new MonsterOneWaveData();
				monsterOneWaveData.waveLevel = Convert.ToByte(tmpStr2[0].Trim());
				monsterOneWaveData.waveTime = Convert.ToSingle(tmpStr2[1].Trim());
				
				monsterOneWaveData.monster1Damage = Convert.ToSingle(tmpStr2[2].Trim());
				monsterOneWaveData.monster1Life = Convert.ToSingle(tmpStr2[3].Trim());
				monsterOneWaveData.monster1Speed = Convert.ToSingle(tmpStr2[4].Trim());
				
				monsterOneWaveData.monster2Damage = Convert.ToSingle(tmpStr2[5].Trim());
				monsterOneWaveData.monster2Life = Convert.ToSingle(tmpStr2[6].Trim());
				monsterOneWaveData.monster2Speed = Convert.ToSingle(tmpStr2[7].Trim());
				
				monsterOneWaveData.goldenMoney = Convert.ToInt32(tmpStr2[8].Trim());
				
				monsterOneWaveData.monster1Rate = Convert.ToSingle(tmpStr2[9].Trim());
				
				// Kept as the raw trimmed string; no further splitting happens here.
				monsterOneWaveData.createMNumByPlayerNum = tmpStr2[10].Trim();
				
				Pool_MonsterWave.monsterWaveDataList.Add(monsterOneWaveData);
			}
			
			isReadMonsterDataSuccess = true;
			
		}
	}
	
	
	//物品编号|物品名称|描述|价格1(KOB)|价格2(YXB)|价格3(USD)|有效期限(天)
	//1|爆裂枪|不错的枪|10|5000.0|0.99|0
	IEnumerator WaitForWWWReadItemData(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			isReadItemDataSuccess = false;
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_ITEM;
			dialogControl.showReadServerConfigErrDialog();
			maskUIControl.dismissMask();
		}
		else
		{
			print("read ok = " + www.text);
			string[] tmpStr = Tools.splitStrByLine(www.text);
			// Rebuilds the item dictionary keyed by itemID. A repeated ID makes Dictionary.Add
			// throw, which ends the coroutine with the flag false and only the earlier rows
			// loaded. The sample row above gives itemID 1, price1 10, price2 5000.0, price3 0.99
			// and expTime 0.
			Pool_ItemData.itemDataDict.Clear();
			for (int i = 0; i < tmpStr.Length; i++)
			{
				string[] tmpStr2;
				tmpStr2 = tmpStr[i].Split('|');
				ItemData itemData = new ItemData();
				itemData.itemID = Convert.ToInt32(tmpStr2[0].Trim());
				itemData.itemName = tmpStr2[1].Trim();
				itemData.descirbe = tmpStr2[2].Trim();
				itemData.price1 = Convert.ToInt32(tmpStr2[3].Trim());
				itemData.price2 = Convert.ToSingle(tmpStr2[4].Trim());
				itemData.price3 = Convert.ToSingle(tmpStr2[5].Trim());
				itemData.expTime = Convert.ToInt32(tmpStr2[6].Trim());
				
				Pool_ItemData.itemDataDict.Add(itemData.itemID, itemData);
				
			}
			isReadItemDataSuccess = true;
			
			// The shop refreshes only after the whole dictionary is built and the flag is set.
			shopUIControl.updateShopItem();
		}
	}
	
	//Vip等级,可开的枪
	//1,1,2,3,4
	IEnumerator WaitForWWWReadVIPData(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			isReadVIPDataSuccess = false;
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_VIP;
			dialogControl.showReadServerConfigErrDialog();
			maskUIControl.dismissMask();
		}
		else
		{
			print("read ok = " + www.text);
			
			string[] tmpStr = Tools.splitStrByLine(www.text);
			Pool_VIP.vipList.Clear();
			
			for (int i = 0; i < tmpStr.Length; i++)
			{
				string[] tmpStr2;
				// VIP rows are split on commas, not pipes. The first field becomes the byte
				// vipLevel, and the second field, trimmed, becomes vipOpenGuns.
				tmpStr2 = tmpStr[i].Split(',');
				VIPData vipData = new VIPData();
				vipData.vipLevel = Convert.ToByte(tmpStr2[0].Trim());
				vipData.vipOpenGuns = tmpStr2[1].Trim();
				Pool_VIP.vipList.Add(vipData);
			}
			isReadVIPDataSuccess = true;
			
		}
	}
	
	//武器编号|武器伤害|武器最大子弹数量|武器建议携带子弹数量
	//1|100|500|50
	IEnumerator WaitForWWWReadWeaponData(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			isReadWeaponDataSuccess = false;
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_WEAPON;
			dialogControl.showReadServerConfigErrDialog();
			maskUIControl.dismissMask();
		}
		else
		{
			print("read ok = " + www.text);
			
			string[] tmpStr = Tools.splitStrByLine(www.text);
			// Rebuilds the weapon dictionary keyed by the first field. The sample row 1|100|500|50
			// gives damage 100, maxBullet 500 and maxBulletPerClip 50, and a duplicate ID throws
			// as it does for items.
			Pool_Weapon.weaponDataDict.Clear();
			
			for (int i = 0; i < tmpStr.Length; i++)
			{
				string[] tmpStr2;
				tmpStr2 = tmpStr[i].Split('|');
				WeaponData weaponData = new WeaponData();
				weaponData.itemID = Convert.ToInt32(tmpStr2[0].Trim());
				weaponData.damage = Convert.ToSingle(tmpStr2[1].Trim());
				weaponData.maxBullet = Convert.ToInt32(tmpStr2[2].Trim());
				weaponData.maxBulletPerClip = Convert.ToInt32(tmpStr2[3].Trim());
				Pool_Weapon.weaponDataDict.Add(weaponData.itemID, weaponData);
					
			}
			isReadWeaponDataSuccess = true;
		}
	}
	
	//最大生成AI数目|当前生成AI数目
	IEnumerator WaitForWWWReadAIGlobeData(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			isReadAIGlobeDataSuccess = false;
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_AIGLOBEDATA;
			dialogControl.showReadServerConfigErrDialog();
			maskUIControl.dismissMask();
		}
		else
		{
			print("read ok = " + www.text);
			string[] tmpStr;
			// This reply is a single record, split on pipes across the whole body instead of by
			// line. The two counts are written into the existing Pool_AI.aiGolbeData object.
			tmpStr = www.text.Split('|');
			Pool_AI.aiGolbeData.AITotalMaxNum = Convert.ToInt32(tmpStr[0].Trim());
			Pool_AI.aiGolbeData.AINowUsedNum = Convert.ToInt32(tmpStr[1].Trim());
			isReadAIGlobeDataSuccess = true;
			
		}
	}
	
	//地图ID|支持难度|等候时间|进房时人机数
	//1|1|30|2
	IEnumerator WaitForWWWReadAIData(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			isReadAIDataSuccess = false;
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_AIDATA;
			dialogControl.showReadServerConfigErrDialog();
			maskUIControl.dismissMask();
		}
		else
		{
			print("read ok = " + www.text);
			
			string[] tmpStr = Tools.splitStrByLine(www.text);
			// Rebuilds the per-map dictionary keyed by mapID, so each map may appear only once.
			// All four fields are bytes, so a value above 255 fails to convert. The sample row
			// 1|1|30|2 gives map 1, level 1, a 30 wait and 2 AI on entry.
			Pool_AI.aiDataDict.Clear();
			
			for (int i = 0; i < tmpStr.Length; i++)
			{
				string[] tmpStr2;
				tmpStr2 = tmpStr[i].Split('|');
				AIData aiData = new AIData();
				aiData.mapID = Convert.ToByte(tmpStr2[0].Trim());
				aiData.AILevel = Convert.ToByte(tmpStr2[1].Trim());
				aiData.AIWaitTime = Convert.ToByte(tmpStr2[2].Trim());
				aiData.AIMaxNumWhenEnter = Convert.ToByte(tmpStr2[3].Trim());
				Pool_AI.aiDataDict.Add(aiData.mapID, aiData);
					
			}
			isReadAIDataSuccess = true;
			
		}
	}	
	
	// 获取指定大厅的虚拟房间信息
	public void startLoadLobbyVitrualRoom(byte lobbyID, bool isQuickCheck)
	{
		// One throttle covers every lobby, because all lobbies share lastCheckVRoomListTime. A
		// request for lobby 1 made within 15 seconds of one for lobby 0 is dropped unless
		// isQuickCheck is true.
		if (Time.time - lastCheckVRoomListTime >= 15.0f || isQuickCheck)
		{
			WWW www;
			string tmpStr;
			// File names are one-based: lobbyID 0 requests lobby1RoomList.txt and lobbyID 2
			// requests lobby3RoomList.txt.
			tmpStr = "lobby" + (lobbyID + 1) + "RoomList.txt";
			
			www = new WWW(baseConfigSIP + "/" + tmpStr);
			
			StartCoroutine(WaitForWWWReadLobbyVRoom(www,lobbyID));
			lastCheckVRoomListTime = Time.time;
		}
	}
	
	
	//大厅编号|房间名称|地图编号|当前玩家比例
	IEnumerator WaitForWWWReadLobbyVRoom(WWW www, byte lobbyID) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
		}
		else
		{
			print("read ok = " + www.text);
			
			// The whole body is URL-unescaped before it is split. An error is only logged, and the
			// previous list stays in place.
			string[] tmpStr = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			// Only lobby IDs 0, 1 and 2 have lists. For any other ID nothing is cleared, and the
			// inner switch discards every parsed row.
			switch(lobbyID)
			{
				case 0:
					Pool_RoomList.lobby1RoomList.Clear();
					break;
				case 1:
					Pool_RoomList.lobby2RoomList.Clear();
					break;
				case 2:
					Pool_RoomList.lobby3RoomList.Clear();
					break;
			}
			
			
			for (int i = 0; i < tmpStr.Length; i++)
			{
				string[] tmpStr2;
				tmpStr2 = tmpStr[i].Split('|');
				switch(lobbyID)
				{
					case 0:
						RoomVirData rvd1 = new RoomVirData();
						// The lobbyID stored in each row comes from the reply's first field; the
						// lobbyID argument only selects which list receives the row.
						rvd1.lobbyID = Convert.ToByte(tmpStr2[0].Trim());
						rvd1.roomName = tmpStr2[1].Trim();
						rvd1.mapID = Convert.ToByte(tmpStr2[2].Trim());
						rvd1.playerNumPercentage = Convert.ToByte(tmpStr2[3].Trim());
						Pool_RoomList.lobby1RoomList.Add(rvd1);
						break;
					case 1:
						RoomVirData rvd2 = new RoomVirData();
						rvd2.lobbyID = Convert.ToByte(tmpStr2[0].Trim());
						rvd2.roomName = tmpStr2[1].Trim();
						rvd2.mapID = Convert.ToByte(tmpStr2[2].Trim());
						rvd2.playerNumPercentage = Convert.ToByte(tmpStr2[3].Trim());
						Pool_RoomList.lobby2RoomList.Add(rvd2);
						break;
					case 2:
						RoomVirData rvd3 = new RoomVirData();
						rvd3.lobbyID = Convert.ToByte(tmpStr2[0].Trim());
						rvd3.roomName = tmpStr2[1].Trim();
						rvd3.mapID = Convert.ToByte(tmpStr2[2].Trim());
						rvd3.playerNumPercentage = Convert.ToByte(tmpStr2[3].Trim());
						Pool_RoomList.lobby3RoomList.Add(rvd3);
						break;
				}
					
			}
		}
	}
	
	
	
	//登陆
	//返回数据：结果行｜ID行｜登陆名行｜密码行｜呢称行｜邮箱行｜电话行｜快速注册｜金币行｜银币行｜扩展金1行｜扩展金2行｜扩展金3行｜评分行｜击杀行
	public void startLogin(string playerLoginName, string playerLoginPwd)
	{
		WWW www;
		// The login name and password are sent as escaped query parameters to Login.aspx under the
		// web server URL from the parsed config. The logged URL leaves out the query string.
		www = new WWW(ServerConfigData._Instance.webServerURL + "/Login.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName) + "&playerLoginPwd=" + WWW.EscapeURL(playerLoginPwd));
		print(ServerConfigData._Instance.webServerURL + "/Login.aspx");
		StartCoroutine(WaitForWWWLogin(www));
	}
	
	// 等待WWW登陆web服务器 
	IEnumerator WaitForWWWLogin(WWW www) {
		yield return www;
		// A network error shows the login error dialog and leaves isLoginSuccess as it was.
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_LOGIN;
			
			dialogControl.showLoginErrDialog();
		}else
		{
			print("read ok");
			
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			// Entry 0 must give exactly 1 for success; entries 1 to 14 then fill the basic and
			// game records in the order of the header comment. Numeric entries go through
			// Convert.ToInt32, so a non-numeric value throws after part of the profile is written
			// and before isLoginSuccess is set.
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				GamePlayerInfo.myBaiscInfo.playerID = Tools.getLineValue(tmpStrs[1].Trim()).Trim();
				GamePlayerInfo.myBaiscInfo.playerLoginName = Tools.getLineValue(tmpStrs[2].Trim()).Trim();
				GamePlayerInfo.myBaiscInfo.playerLoginPwd = Tools.getLineValue(tmpStrs[3].Trim()).Trim();
				GamePlayerInfo.myBaiscInfo.playerName = Tools.getLineValue(tmpStrs[4].Trim()).Trim();
				GamePlayerInfo.myBaiscInfo.Email = Tools.getLineValue(tmpStrs[5].Trim()).Trim();
				GamePlayerInfo.myBaiscInfo.Tel = Tools.getLineValue(tmpStrs[6].Trim()).Trim();
				if (Tools.getLineValue(tmpStrs[7].Trim()).Trim().Equals("1"))
				{
					GamePlayerInfo.myBaiscInfo.isQuickReg = true;
				}
				else
				{
					GamePlayerInfo.myBaiscInfo.isQuickReg = false;
				}
				GamePlayerInfo.myChildGameInfo.goldenMoney = Convert.ToInt32(Tools.getLineValue(tmpStrs[8].Trim()));
				GamePlayerInfo.myChildGameInfo.silverMoney = Convert.ToInt32(Tools.getLineValue(tmpStrs[9].Trim()));
				GamePlayerInfo.myChildGameInfo.moneyEx1 = Convert.ToInt32(Tools.getLineValue(tmpStrs[10].Trim()));
				GamePlayerInfo.myChildGameInfo.moneyEx2 = Convert.ToInt32(Tools.getLineValue(tmpStrs[11].Trim()));
				GamePlayerInfo.myChildGameInfo.moneyEx3 = Convert.ToInt32(Tools.getLineValue(tmpStrs[12].Trim()));
				GamePlayerInfo.myChildGameInfo.score = Convert.ToInt32(Tools.getLineValue(tmpStrs[13].Trim()));
				GamePlayerInfo.myChildGameInfo.killPoint = Convert.ToInt32(Tools.getLineValue(tmpStrs[14].Trim()));
				
				// Only the login name is written to PlayerPrefs and saved at once; this class does
				// not store the password there.
				PlayerPrefs.SetString("playerLoginName",GamePlayerInfo.myBaiscInfo.playerLoginName);
				PlayerPrefs.Save();
				
				isLoginSuccess = true;
				
				// The login UI moves on first, then the shop balances refresh from the values just
				// written.
				loginUIControl.loginSuccess_new_01();
				
				shopUIControl.updateShopKOBAndYXB();
				
			}
			else
			{
				isLoginSuccess = false;
				
				DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_LOGIN;
			
				dialogControl.showLoginErrDialog();
			}
			
		}
	}
	
	// 只读取个人信息
	//返回数据：结果行｜ID行｜登陆名行｜密码行｜呢称行｜邮箱行｜电话行｜快速注册｜金币行｜银币行｜扩展金1行｜扩展金2行｜扩展金3行｜评分行｜击杀行
	public void startGetMySelfInfo(string playerLoginName, string playerLoginPwd)
	{
		WWW www;
		// Calls the same Login.aspx endpoint as startLogin. Its handler only refreshes the profile
		// and shop balances and leaves isLoginSuccess, PlayerPrefs and the login UI untouched;
		// errors and non-1 results are silent.
		www = new WWW(ServerConfigData._Instance.webServerURL + "/Login.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName) + "&playerLoginPwd=" + WWW.EscapeURL(playerLoginPwd));
		print(ServerConfigData._Instance.webServerURL + "/Login.aspx");
		StartCoroutine(WaitForWWWGetMySelfInfo(www));
	}
	
	// 等待WWW读取个人信息
	IEnumerator WaitForWWWGetMySelfInfo(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
		}else
		{
			print("read ok");
			
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				GamePlayerInfo.myBaiscInfo.playerID = Tools.getLineValue(tmpStrs[1].Trim()).Trim();
				GamePlayerInfo.myBaiscInfo.playerLoginName = Tools.getLineValue(tmpStrs[2].Trim()).Trim();
				GamePlayerInfo.myBaiscInfo.playerLoginPwd = Tools.getLineValue(tmpStrs[3].Trim()).Trim();
				GamePlayerInfo.myBaiscInfo.playerName = Tools.getLineValue(tmpStrs[4].Trim()).Trim();
				GamePlayerInfo.myBaiscInfo.Email = Tools.getLineValue(tmpStrs[5].Trim()).Trim();
				GamePlayerInfo.myBaiscInfo.Tel = Tools.getLineValue(tmpStrs[6].Trim()).Trim();
				if (Tools.getLineValue(tmpStrs[7].Trim()).Trim().Equals("1"))
				{
					GamePlayerInfo.myBaiscInfo.isQuickReg = true;
				}
				else
				{
					GamePlayerInfo.myBaiscInfo.isQuickReg = false;
				}
				GamePlayerInfo.myChildGameInfo.goldenMoney = Convert.ToInt32(Tools.getLineValue(tmpStrs[8].Trim()));
				GamePlayerInfo.myChildGameInfo.silverMoney = Convert.ToInt32(Tools.getLineValue(tmpStrs[9].Trim()));
				GamePlayerInfo.myChildGameInfo.moneyEx1 = Convert.ToInt32(Tools.getLineValue(tmpStrs[10].Trim()));
				GamePlayerInfo.myChildGameInfo.moneyEx2 = Convert.ToInt32(Tools.getLineValue(tmpStrs[11].Trim()));
				GamePlayerInfo.myChildGameInfo.moneyEx3 = Convert.ToInt32(Tools.getLineValue(tmpStrs[12].Trim()));
				GamePlayerInfo.myChildGameInfo.score = Convert.ToInt32(Tools.getLineValue(tmpStrs[13].Trim()));
				GamePlayerInfo.myChildGameInfo.killPoint = Convert.ToInt32(Tools.getLineValue(tmpStrs[14].Trim()));
				
				
				shopUIControl.updateShopKOBAndYXB();
				
			}
			
		}
	}
	
	
	//用户注册
	//返回数据：结果行｜登陆名行｜密码行
	public void startReg(string playerLoginName, string playerLoginPwd, string playerName)
	{
		WWW www;
		// The login name, password and nickname are each escaped and sent to reg.aspx.
		www = new WWW(ServerConfigData._Instance.webServerURL + "/reg.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName) + "&playerLoginPwd=" + WWW.EscapeURL(playerLoginPwd) + "&playerName=" + WWW.EscapeURL(playerName));
		print(ServerConfigData._Instance.webServerURL + "/reg.aspx");
		StartCoroutine(WaitForWWWReg(www));
	}
	
	// 等待WWW注册
	IEnumerator WaitForWWWReg(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_REG;
			
			dialogControl.showQuickRegErrDialog();
		}else
		{
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				// On success, entries 1 and 2 (login name and password) fill both the login form
				// and the profile. The nickname is read from the registration input field, not
				// from the reply.
				loginUIControl.setPlayerLoginNameAndLoginPwd(Tools.getLineValue(tmpStrs[1].Trim()),Tools.getLineValue(tmpStrs[2].Trim()));
				
				GamePlayerInfo.myBaiscInfo.playerLoginName = Tools.getLineValue(tmpStrs[1].Trim());
				GamePlayerInfo.myBaiscInfo.playerLoginPwd = Tools.getLineValue(tmpStrs[2].Trim());
				GamePlayerInfo.myBaiscInfo.playerName = loginUIControl.input_regNickName.value.Trim();
				
				DialogControl.dialogST = DialogControl.DIALOG_ST_OK_REG;
				dialogControl.showQuickRegOKDialog(GamePlayerInfo.myBaiscInfo.playerLoginName,GamePlayerInfo.myBaiscInfo.playerLoginPwd,GamePlayerInfo.myBaiscInfo.playerName);
			}else
			{
				DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_REG;
				dialogControl.showQuickRegErrDialog();
			}
			
		}
	}
	
	//快速注册
	//返回数据：结果行｜ID行｜登陆名行｜密码行｜呢称行｜金币｜银币｜
	public void startQuickReg()
	{
		WWW www;
		// Requests quickReg.aspx with no parameters; the reply supplies the ID, credentials,
		// nickname and two balances of a new account.
		www = new WWW(ServerConfigData._Instance.webServerURL + "/quickReg.aspx");
		StartCoroutine(WaitForWWWQuickReg(www));
	}
	
	// 等待WWW 快速注册 
	IEnumerator WaitForWWWQuickReg(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_QUICK_REG;
			
			dialogControl.showQuickRegErrDialog();
		}else
		{
			print("read ok");
			
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				GamePlayerInfo.myBaiscInfo.playerID = Tools.getLineValue(tmpStrs[1].Trim()).Trim();
				GamePlayerInfo.myBaiscInfo.playerLoginName = Tools.getLineValue(tmpStrs[2].Trim()).Trim();
				GamePlayerInfo.myBaiscInfo.playerLoginPwd = Tools.getLineValue(tmpStrs[3].Trim()).Trim();
				// The nickname is URL-unescaped again on top of the whole-body unescape above.
				// Only two balances come back, in entries 5 and 6.
				GamePlayerInfo.myBaiscInfo.playerName = WWW.UnEscapeURL(Tools.getLineValue(tmpStrs[4].Trim()).Trim());
				GamePlayerInfo.myChildGameInfo.goldenMoney = Convert.ToInt32(Tools.getLineValue(tmpStrs[5].Trim()).Trim());
				GamePlayerInfo.myChildGameInfo.silverMoney = Convert.ToInt32(Tools.getLineValue(tmpStrs[6].Trim()).Trim());
				
				dialogControl.showQuickRegOKDialog(GamePlayerInfo.myBaiscInfo.playerLoginName,GamePlayerInfo.myBaiscInfo.playerLoginPwd,GamePlayerInfo.myBaiscInfo.playerName);
				
				loginUIControl.setPlayerLoginNameAndLoginPwd(GamePlayerInfo.myBaiscInfo.playerLoginName,GamePlayerInfo.myBaiscInfo.playerLoginPwd);
				
				DialogControl.dialogST = DialogControl.DIALOG_ST_OK_QUICKREG;
				dialogControl.showQuickRegOKDialog(GamePlayerInfo.myBaiscInfo.playerLoginName,GamePlayerInfo.myBaiscInfo.playerLoginPwd,GamePlayerInfo.myBaiscInfo.playerName);
				
			}else
			{
				DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_QUICK_REG;
				dialogControl.showQuickRegErrDialog();
			}
			
		}
	}
	
	
	//修改昵称
	public void startModifyName(string playerLoginName, string playerLoginPwd, string playerNewName )
	{
		WWW www;
		// Sends the current credentials and the requested nickname, each escaped, to
		// modifyName.aspx.
		www = new WWW(ServerConfigData._Instance.webServerURL + "/modifyName.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName) + "&playerLoginPwd=" + WWW.EscapeURL(playerLoginPwd) + "&playerNewName=" + WWW.EscapeURL(playerNewName));
		StartCoroutine(WaitForWWWModifyName(www));
	}
	
	
	IEnumerator WaitForWWWModifyName(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			dialogControl.showDialogModifyResult(false);
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_MODIFY_NAME;
		}else
		{
			print("read ok = " + www.text);
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				// The stored nickname comes from entry 1 of the reply, not from the name that was
				// requested.
				GamePlayerInfo.myBaiscInfo.playerName = Tools.getLineValue(tmpStrs[1].Trim()).Trim();
				dialogControl.showModifyNameOKDialog(GamePlayerInfo.myBaiscInfo.playerName);
				DialogControl.dialogST = DialogControl.DIALOG_ST_OK_MODIFY_NAME;
			}
			else
			{
				dialogControl.showDialogModifyResult(false);
				DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_MODIFY_NAME;
			}
			
			
		}
	}
	
	
	//修改密码
	public void startModifyPwd(string playerLoginName, string playerLoginPwd, string playerNewPwd)
	{
		WWW www;
		www = new WWW(ServerConfigData._Instance.webServerURL + "/modifyPwd.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName) + "&playerLoginPwd=" + WWW.EscapeURL(playerLoginPwd) + "&playerNewPwd=" + WWW.EscapeURL(playerNewPwd));
		StartCoroutine(WaitForWWWModifyPwd(www));
	}
	
	
	IEnumerator WaitForWWWModifyPwd(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			// A network error only sets the dialog state; this handler shows no dialog for it.
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_MODIFY_PWD;
		}else
		{
			print("read ok");
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				// The stored password is taken from entry 1 of the reply, so later requests send
				// whatever the server returned.
				GamePlayerInfo.myBaiscInfo.playerLoginPwd = Tools.getLineValue(tmpStrs[1].Trim()).Trim();
				dialogControl.showModifyPwdOKDialog();
				
				DialogControl.dialogST = DialogControl.DIALOG_ST_OK_MODIFY_PWD;
			}
			else
			{
				DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_MODIFY_PWD;
			}
			
		}
	}
	
	//增加击杀点
	//返回数据：结果行｜击杀点
	//例：1|23
	public void startAddKillPoints(string playerLoginName, string playerLoginPwd, int killpoints)
	{
		WWW www;
		// The kill-point count is appended as a plain integer after the escaped credentials.
		www = new WWW(ServerConfigData._Instance.webServerURL + "/addKillPoints.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName) + "&playerLoginPwd=" + WWW.EscapeURL(playerLoginPwd) + "&killPoints=" + killpoints);
		StartCoroutine(WaitForWWWAddKillPoints(www));
	}
	
	IEnumerator WaitForWWWAddKillPoints(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			
		}else
		{
			print("read ok = " + www.text);
			
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				// The reply carries the new total, which replaces killPoint. For a reply of 1 and
				// 23 the stored value becomes 23, whatever it was before.
				GamePlayerInfo.myChildGameInfo.killPoint = Convert.ToInt32(Tools.getLineValue(tmpStrs[1].Trim()).Trim());
			}
			
		}
	}
	
	
	
	
	//增加死亡点
	//返回数据：结果行｜死亡点
	//例：1|23
	public void startAddDeadPoints(string playerLoginName, string playerLoginPwd, int deadPoints)
	{
		WWW www;
		www = new WWW(ServerConfigData._Instance.webServerURL + "/addDeadPoints.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName) + "&playerLoginPwd=" + WWW.EscapeURL(playerLoginPwd) + "&deadPoints=" + deadPoints);
		StartCoroutine(WaitForWWWAddDeadPoints(www));
	}
	
	IEnumerator WaitForWWWAddDeadPoints(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			
		}else
		{
			print("read ok = " + www.text);
			
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				// As with kill points, the server's total replaces deadPoint.
				GamePlayerInfo.myChildGameInfo.deadPoint = Convert.ToInt32(Tools.getLineValue(tmpStrs[1].Trim()).Trim());
			}
			
		}
	}
	
	
	
	
	
	//完成指定的怪物波
	public void startOnPassMonsterWave(string playerLoginName, string playerLoginPwd, int wave)
	{
		WWW www;
		www = new WWW(ServerConfigData._Instance.webServerURL + "/passMonsterWave.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName) + "&playerLoginPwd=" + WWW.EscapeURL(playerLoginPwd) + "&wave=" + wave);
		StartCoroutine(WaitForWWWOnPassMonsterWave(www));
	}
	
	IEnumerator WaitForWWWOnPassMonsterWave(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			
			
		}else
		{
			print("read ok = " + www.text);
			
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				// A passed wave returns the updated silver balance in entry 1, and that value
				// replaces silverMoney.
				GamePlayerInfo.myChildGameInfo.silverMoney = Convert.ToInt32(Tools.getLineValue(tmpStrs[1].Trim()).Trim());
			}
			
		}
	}
	
	
	
	// 获取排行榜
	public void startGetBillboard(string playerLoginName)
	{
		WWW www;
		// Only the login name is sent to getBillboard.aspx, escaped; no password is included.
		www = new WWW(ServerConfigData._Instance.webServerURL + "/getBillboard.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName));
		StartCoroutine(WaitForWWWGetBillboard(www));
	}
	
	// 等待WWW 获取排行榜 
	IEnumerator WaitForWWWGetBillboard(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
		}else
		{
			print("read ok = " + www.text);
			
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				string billboardStr = Tools.getLineValue(tmpStrs[1].Trim()).Trim();
				// The server's rank is shifted up by one before it is passed on: a returned 0
				// becomes rank 1.
				int rank = Convert.ToInt32(Tools.getLineValue(tmpStrs[2].Trim()).Trim()) + 1;
				
				
				billboardUIControl.setBillboardData(billboardStr, rank);
			}
			
		}
	}
	
	//获取自己的物品信息
	//返回值：结果行｜玩家拥有的物品信息行
	//正确：1｜14,2012-10-04 08:00:00,2012-10-19 08:00:00|15,2012-10-04 08:00:00,2012-10-19 08:00:00
	//错误：0|登陆错误
	public void startGetSelfItemInfo(string playerLoginName, string playerLoginPwd)
	{
		WWW www;
		www = new WWW(ServerConfigData._Instance.webServerURL + "/getPlayerItemList.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName) + "&playerLoginPwd=" + WWW.EscapeURL(playerLoginPwd));
		StartCoroutine(WaitForWWWGetSelfItemInfo(www));
	}
	
	// 等待WWW 获取自己的物品信息
	IEnumerator WaitForWWWGetSelfItemInfo(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_GET_SELF_ITEM_INFO;
		}else
		{
			print("read ok = " + www.text);
			
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				
				// The owned-item list is cleared only on a result of 1, then rebuilt from entry 1.
				// Items there are separated by pipes, and each holds id, start time and end time
				// separated by commas. Convert.ToDateTime parses with the current culture. A
				// malformed item throws, leaving the list partly rebuilt and setMySelfItemList not
				// called.
				GamePlayerInfo.myItemList.Clear();
				
				string myItemStr = Tools.getLineValue(tmpStrs[1].Trim()).Trim();
				string[] tmpItemsData;
				tmpItemsData = myItemStr.Split('|');
				for (int i = 0; i < tmpItemsData.Length; i++)
				{
					string[] oneItemsData;
					oneItemsData = tmpItemsData[i].Split(',');
					
					ItemDataInGame itemDataInGame = new ItemDataInGame();
					itemDataInGame.itemID = Convert.ToInt32(oneItemsData[0].Trim());
					itemDataInGame.buyItemStartTime = Convert.ToDateTime(oneItemsData[1].Trim());
					itemDataInGame.buyItemEndTime = Convert.ToDateTime(oneItemsData[2].Trim());
					GamePlayerInfo.myItemList.Add(itemDataInGame);
				}
				itemUIControl.setMySelfItemList();
			}
			else
			{
				DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_GET_SELF_ITEM_INFO;
			}
			
		}
	}
	
	//返回值：结果行｜ID行｜昵称行｜金币行｜银币行｜扩展金币1行｜扩展金币2行｜扩展金币3行｜评分行｜击杀行｜死亡行
	//错误：0|登陆错误
	public void startGetOtherPlayerInformation(string playerName)
	{
		WWW www;
		// Looks up another player by nickname alone; no credentials are sent.
		www = new WWW(ServerConfigData._Instance.webServerURL + "/getPlayerBasicInfo.aspx?playerName=" + WWW.EscapeURL(playerName));
		StartCoroutine(WaitForWWWGetOtherPlayerInformation(www));
	}
	
	IEnumerator WaitForWWWGetOtherPlayerInformation(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_GET_OTHER_INFO;
		}else
		{
			print("read ok = " + www.text);
			
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			// Entries 1 to 10 fill otherPlayerBaiscInfo and otherPlayerChildGameInfo. The UI
			// updates only after all ten have parsed.
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				GamePlayerInfo.otherPlayerBaiscInfo.playerID       = Tools.getLineValue(tmpStrs[1].Trim()).Trim();
				GamePlayerInfo.otherPlayerBaiscInfo.playerName     = Tools.getLineValue(tmpStrs[2].Trim()).Trim();
				GamePlayerInfo.otherPlayerChildGameInfo.goldenMoney = Convert.ToInt32(Tools.getLineValue(tmpStrs[3].Trim()).Trim());
				GamePlayerInfo.otherPlayerChildGameInfo.silverMoney = Convert.ToInt32(Tools.getLineValue(tmpStrs[4].Trim()).Trim());
				GamePlayerInfo.otherPlayerChildGameInfo.moneyEx1    = Convert.ToInt32(Tools.getLineValue(tmpStrs[5].Trim()).Trim());
				GamePlayerInfo.otherPlayerChildGameInfo.moneyEx2    = Convert.ToInt32(Tools.getLineValue(tmpStrs[6].Trim()).Trim());
				GamePlayerInfo.otherPlayerChildGameInfo.moneyEx3    = Convert.ToInt32(Tools.getLineValue(tmpStrs[7].Trim()).Trim());
				GamePlayerInfo.otherPlayerChildGameInfo.score       = Convert.ToInt32(Tools.getLineValue(tmpStrs[8].Trim()).Trim());
				GamePlayerInfo.otherPlayerChildGameInfo.killPoint   = Convert.ToInt32(Tools.getLineValue(tmpStrs[9].Trim()).Trim());
				GamePlayerInfo.otherPlayerChildGameInfo.deadPoint   = Convert.ToInt32(Tools.getLineValue(tmpStrs[10].Trim()).Trim());
				
				otherPlayerUIControl.setOtherPlayerUIData();
				
			}
			
		}
	}
	
	
	public void startBuyItemWithYXB(string playerLoginName, string playerLoginPwd, int itemID)
	{
		WWW www;
		// Buys with YXB by sending the credentials and the integer itemID to YXBBuyItem.aspx.
		www = new WWW(ServerConfigData._Instance.webServerURL + "/YXBBuyItem.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName) + "&playerLoginPwd=" + WWW.EscapeURL(playerLoginPwd) + "&itemID=" + itemID);
		
		StartCoroutine(WaitForWWWBuyItemWithYXB(www));
	}
	
	IEnumerator WaitForWWWBuyItemWithYXB(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_BUY_ITEM_YXB;
			dialogControl.showBuyItemResultDialogFailed();
		}else
		{
			print("read ok = " + www.text);
			
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				// A successful purchase reply carries the full owned-item list in entry 1, parsed
				// the same way as in WaitForWWWGetSelfItemInfo. Entry 2 holds the bought item's ID
				// and entry 3 the new balance.
				GamePlayerInfo.myItemList.Clear();
				
				string myItemStr = Tools.getLineValue(tmpStrs[1].Trim()).Trim();
				string[] tmpItemsData;
				tmpItemsData = myItemStr.Split('|');
				for (int i = 0; i < tmpItemsData.Length; i++)
				{
					string[] oneItemsData;
					oneItemsData = tmpItemsData[i].Split(',');
					
					ItemDataInGame itemDataInGame = new ItemDataInGame();
					itemDataInGame.itemID = Convert.ToInt32(oneItemsData[0].Trim());
					itemDataInGame.buyItemStartTime = Convert.ToDateTime(oneItemsData[1].Trim());
					itemDataInGame.buyItemEndTime = Convert.ToDateTime(oneItemsData[2].Trim());
					GamePlayerInfo.myItemList.Add(itemDataInGame);
				}
				
				int newItemID = Convert.ToInt32(Tools.getLineValue(tmpStrs[2].Trim()).Trim());
				int YXB = Convert.ToInt32(Tools.getLineValue(tmpStrs[3].Trim()).Trim());
				// The YXB balance goes into silverMoney; the KOB purchase handler writes
				// goldenMoney instead.
				GamePlayerInfo.myChildGameInfo.silverMoney = YXB;
				itemUIControl.setMySelfItemList();
				shopUIControl.updateShopKOBAndYXB();
				
				DialogControl.dialogST = DialogControl.DIALOG_ST_OK_BUY_ITEM_YXB;
				dialogControl.showBuyItemResultDialog(newItemID);
				
			}
			else
			{
				DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_BUY_ITEM_YXB;
				dialogControl.showBuyItemResultDialogFailed();
			}
			
		}
	}
	
	
	public void startBuyItemWithKOB(string playerLoginName, string playerLoginPwd, int itemID)
	{
		WWW www;
		// Same request shape as the YXB purchase, sent to KOBBuyItem.aspx.
		www = new WWW(ServerConfigData._Instance.webServerURL + "/KOBBuyItem.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName) + "&playerLoginPwd=" + WWW.EscapeURL(playerLoginPwd) + "&itemID=" + itemID);
		
		StartCoroutine(WaitForWWWBuyItemWithKOB(www));
	}
	
	
	IEnumerator WaitForWWWBuyItemWithKOB(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_BUY_ITEM_KOB;
			dialogControl.showBuyItemResultDialogFailed();
			
		}else
		{
			print("read ok = " + www.text);
			
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				GamePlayerInfo.myItemList.Clear();
				
				string myItemStr = Tools.getLineValue(tmpStrs[1].Trim()).Trim();
				string[] tmpItemsData;
				tmpItemsData = myItemStr.Split('|');
				for (int i = 0; i < tmpItemsData.Length; i++)
				{
					string[] oneItemsData;
					oneItemsData = tmpItemsData[i].Split(',');
					
					ItemDataInGame itemDataInGame = new ItemDataInGame();
					itemDataInGame.itemID = Convert.ToInt32(oneItemsData[0].Trim());
					itemDataInGame.buyItemStartTime = Convert.ToDateTime(oneItemsData[1].Trim());
					itemDataInGame.buyItemEndTime = Convert.ToDateTime(oneItemsData[2].Trim());
					GamePlayerInfo.myItemList.Add(itemDataInGame);
				}
				
				int newItemID = Convert.ToInt32(Tools.getLineValue(tmpStrs[2].Trim()).Trim());
				int KOB = Convert.ToInt32(Tools.getLineValue(tmpStrs[3].Trim()).Trim());
				// The KOB balance goes into goldenMoney; apart from that, this handler matches the
				// YXB one.
				GamePlayerInfo.myChildGameInfo.goldenMoney = KOB;
				itemUIControl.setMySelfItemList();
				shopUIControl.updateShopKOBAndYXB();
				
				DialogControl.dialogST = DialogControl.DIALOG_ST_OK_BUY_ITEM_KOB;
				dialogControl.showBuyItemResultDialog(newItemID);
				
			}
			else
			{
				DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_BUY_ITEM_KOB;
				dialogControl.showBuyItemResultDialogFailed();
			}
			
		}
	}
	
	
	public void startKOBExchangeYXB(string playerLoginName, string playerLoginPwd, int KOB)
	{
		WWW www;
		// Sends the KOB amount to exchange as a plain integer after the escaped credentials.
		www = new WWW(ServerConfigData._Instance.webServerURL + "/KOBExchangeYXB.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName) + "&playerLoginPwd=" + WWW.EscapeURL(playerLoginPwd) + "&KOB=" + KOB);
		
		StartCoroutine(WaitForWWWKOBExchangeYXB(www));
	}
	
	IEnumerator WaitForWWWKOBExchangeYXB(WWW www) {
		yield return www;
		if (www.error != null)
		{
			print("err = " + www.error.ToString());
			DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_KOB_EXCHANGE_YXB;
			dialogControl.showKOBExchangeYXBResult(false);
			
		}else
		{
			print("read ok = " + www.text);
			
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				// Both balances are replaced by the server's figures (KOB in entry 1, YXB in entry
				// 2), not worked out locally from the amount sent.
				int KOB = Convert.ToInt32(Tools.getLineValue(tmpStrs[1].Trim()));
				int YXB = Convert.ToInt32(Tools.getLineValue(tmpStrs[2].Trim()));
				GamePlayerInfo.myChildGameInfo.goldenMoney = KOB;
				GamePlayerInfo.myChildGameInfo.silverMoney = YXB;
				
				DialogControl.dialogST = DialogControl.DIALOG_ST_OK_KOB_EXCHANGE_YXB;
				dialogControl.showKOBExchangeYXBResult(true);
				shopUIControl.updateShopKOBAndYXB();
				
			}
			else
			{
				DialogControl.dialogST = DialogControl.DIALOG_ST_ERR_KOB_EXCHANGE_YXB;
				dialogControl.showKOBExchangeYXBResult(false);
				
			}
			
		}
	}
	
	// 获取个人枪支信息
	//返回值：
	//正确：1|创建时期|最后领取免费弹时间|武器1编号,武器1等级,武器1剩余副弹数,武器1评分|武器2编号,武器2等级,武器2剩余副弹数,武器2评分|...
	//错误：0|创建角色时数据库忙
	//错误：0|登陆验证失败
	public void start_GetMyGunsInfo(string playerLoginName, string playerLoginPwd)
	{
		WWW www;
		www = new WWW(ServerConfigData._Instance.webServerURL + "/GetMyGunsInfo.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName) + "&playerLoginPwd=" + WWW.EscapeURL(playerLoginPwd));
		StartCoroutine (WaitFor_GetMyGunsInfo (www));
	}
	
	// 等待 获取个人枪支信息
	IEnumerator WaitFor_GetMyGunsInfo (WWW www) {
		yield return www;
		if (www.error != null)
		{

			// A network error, a result of 1 and any other result all end in
			// LoginUI_ctrl.sucess_into_Game, so entering the game does not depend on this reply.
			LoginUI_ctrl.sucess_into_Game();
			print("sucess_into_Game 9999 11111111111111111");
		}else
		{	
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				string[] big_string = tmpStrs[1].Split(',');
				string[] small_string_of_1st = big_string[0].Split('|');
				
				LoginUI_ctrl.sucess_into_Game();
				print("sucess_into_Game 9999 222222222222222");
			}
			else
			{
				LoginUI_ctrl.sucess_into_Game();
				print("sucess_into_Game 9999 3333333333333333");
			}
		}
	}
	
	
	// 购买武器
	//返回值：结果行｜余额
	//正确：1|0
	//错误：0|未找到物品
	//错误：0|余额不足
	//错误：0|物品已购买
	public void start_BuyGun(string playerLoginName, string playerLoginPwd, string itemID)
	{
		WWW www;
		
		// Here itemID is a string, and it is escaped like the credentials before it goes to
		// YXBBuyGun.aspx.
		www = new WWW(ServerConfigData._Instance.webServerURL + "/YXBBuyGun.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName) + "&playerLoginPwd=" + WWW.EscapeURL(playerLoginPwd) + "&itemID=" + WWW.EscapeURL(itemID));
		StartCoroutine (WaitFor_BuyGun (www));
	}
	
	
	// 等待 购买武器
	IEnumerator WaitFor_BuyGun (WWW www) {
		yield return www;
		if (www.error != null)
		{
			
			
		}else
		{	
			string[] tmpStrs;
			tmpStrs = Tools.splitStrByLine(WWW.UnEscapeURL(www.text));
			
			if (Tools.getLineValue(tmpStrs[0].Trim()).Equals("1"))
			{
				
				
			}
		}
	}
	
	// 留言
	//返回值：结果行
	//正确：1表示成功
	//错误：0|期间错误
	public void handle_message(string my_words)
	{
		// The sender is filled from the stored login name and nickname, so those must already be
		// set by a login or registration.
		start_LeaveMessage (GamePlayerInfo.myBaiscInfo.playerLoginName, GamePlayerInfo.myBaiscInfo.playerName, my_words);
	}
	
	public void start_LeaveMessage(string playerLoginName, string playerName, string my_words)
	{
		WWW www;
		
		// The message text is URL-escaped and sent as the data query parameter to
		// playerSuggestions.aspx.
		www = new WWW(ServerConfigData._Instance.webServerURL + "/playerSuggestions.aspx?playerLoginName=" + WWW.EscapeURL(playerLoginName) + "&playerName=" + WWW.EscapeURL(playerName) + "&data=" + WWW.EscapeURL(my_words));
		StartCoroutine (WaitFor_LeaveMessage (www));
	}
	
		
	// 等待 留言
	IEnumerator WaitFor_LeaveMessage (WWW www) {
		yield return www;
		if (www.error != null)
		{
			
		}
	}
	
}
