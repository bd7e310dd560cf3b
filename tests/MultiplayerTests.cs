/*
 * Exercises the multiplayer lobby and rooms with the same command scripts. It adds room and player
 * commands, which make rooms and players appear, and calls on PhotonNetwork. Lobby enters lobby 1,
 * and CreateRoom makes and joins a room on map 3, so later steps start inside a room. Several runs
 * change the game through --config entries or a copied data folder to reach a failed connection, a
 * test-build refusal and an outdated client.
 */
using System.IO;
using Xunit;

public class MultiplayerTests
{
    const string Lobby = "click MainMenuUIControl.clickMenuToMultiMode\nclick SelectLobbyUIControl.clickEnterLobby1\nwait 0.1\n";
    /// <summary>
    /// The typed name contains a space, and the room's RoomDisplayName comes back as myroom.
    /// </summary>
    const string CreateRoom = "click LobbyUIControl.clickCreateRoom\ntype LobbyUIControl.input_roomName my room\n"
        + "click LobbyUIControl.clickCreateRoomConfirm\nclick SelectMapUIControl.clickForCreateRealRoom selectMap3\nwait 0.1\n";

    [Fact]
    public void LobbyOneConnectsToTheSecondChildServerInMultiplayerMode()
    {
        // Entering lobby 1 shows a waiting mask first. After 0.1 seconds the lobby panel is up in
        // multiplayer mode, with gameMode 2. Going back leads to lobby selection and then to the
        // main menu.
        string output = Game.Run(Game.Login + "click MainMenuUIControl.clickMenuToMultiMode\nget AdmobInU3D.isShowing\n"
            + "click SelectLobbyUIControl.clickEnterLobby1\nshow\nwait 0.1\nshow\nget SelectMapUIControl.gameMode\n"
            + "get LobbyUIControl.titleMultiplayerMode\nclick LobbyUIControl.clickBackToSelectLobby\nshow\n"
            + "click SelectLobbyUIControl.clickEnterLobby1\nwait 0.1\nshow\nclick LobbyUIControl.clickBackToSelectLobby\n"
            + "click SelectLobbyUIControl.clickSelectLobbyBackToMenu\nshow");
        Assert.Contains("label lab_maskContent: 进入大区，等待中", Game.After(output, "show"));
        Assert.Contains("PhotonNetwork.Connect 127.0.0.1:5056", output);
        Assert.Contains("panels: panel_notice, panel_lobby\n", Game.After(output, "show", 2));
        Assert.Contains("gameMode = 2", output);
        Assert.Contains("titleMultiplayerMode (active)", output);
        Assert.Contains("panels: panel_notice, panel_selectLobby\n", Game.After(output, "show", 3));
        // The second wait 0.1 follows entering the lobby again, and the disconnect callback
        // appears in what that wait printed.
        Assert.Contains("OnDisconnectedFromPhoton", Game.After(output, "wait 0.1", 2));
        Assert.Contains("panels: panel_notice, panel_lobby\n", Game.After(output, "show", 4));
        Assert.Contains("panels: panel_notice, panel_mainMenu\n", Game.After(output, "show", 5));

        // With config entry 2 listing two addresses, lobby 1 connects to the second one. That
        // connection fails, and the failure mask is shown.
        string failed = Game.Run(Game.Login + Lobby + "show", "--config", "2=127.0.0.1:5055|127.0.0.1:5999");
        Assert.Contains("PhotonNetwork.Connect 127.0.0.1:5999", failed);
        Assert.Contains("label lab_maskContent: 连接失败，请重新尝试", Game.After(failed, "show"));
    }

    [Fact]
    public void OtherClientsRoomsAreListedAsBars()
    {
        // Each room command makes one bar. The second show lists both alpha and the new room, each
        // with its own player limit and mode text.
        string output = Game.Run(Game.Login + Lobby + "room alpha 2 3\nwait 0.1\nshow\nget OneRoomBarInLobby.sprite_mapIcon.spriteName\n"
            + "room 僵尸房 4 1\nwait 0.1\nshow");
        Assert.Contains("label lab_roomName: alpha\nlabel lab_playerNum: 1/10\nlabel lab_type: 死斗多人模式\n", Game.After(output, "show"));
        Assert.Contains("spriteName = icon_map02", output);
        string two = Game.After(output, "show", 2);
        Assert.Contains("label lab_roomName: alpha\n", two);
        Assert.Contains("label lab_roomName: 僵尸房\nlabel lab_playerNum: 1/16\nlabel lab_type: 僵尸多人模式\n", two);
    }

    [Fact]
    public void CreatingARoomListsItsPropertiesInTheLobbyAndJoinsIt()
    {
        // Confirming the room name leads to map selection. Picking map 3 joins the new room, whose
        // properties and limit of 12 players are printed, and this client is its only player.
        string output = Game.Run(Game.Login + Lobby + "click LobbyUIControl.clickCreateRoom\ntype LobbyUIControl.input_roomName my room\n"
            + "click LobbyUIControl.clickCreateRoomConfirm\nshow\nget LobbyUIControl.createRoomID\n"
            + "click SelectMapUIControl.clickForCreateRealRoom selectMap3\nwait 0.1\ncall PhotonNetwork.GetRoomList\nget PhotonNetwork.room.playerCount");
        Assert.Contains("panels: panel_notice, panel_selectMap\n", Game.After(output, "show"));
        Assert.Matches("createRoomID = RID[0-9]+_[0-9]+\n", output);
        Assert.Contains("Joined room: RID", output);
        Assert.Contains("customProperties = {AINum: 0, GameMode: 2, MapID: 3, RoomDisplayName: myroom, RoundDuration: 300}", output);
        Assert.Contains("maxPlayers = 12", output);
        Assert.Contains("playerCount = 1", Game.After(output, "get PhotonNetwork.room.playerCount"));
    }

    [Fact]
    public void JoiningChosenOrAnyRoomAndWhatRefusesIt()
    {
        // Quick join with no rooms listed shows the failure mask. Once alpha and beta are listed,
        // clicking a room bar joins RID_alpha.
        string output = Game.Run(Game.Login + Lobby + "click LobbyUIControl.clickQuickJoinRoom\nwait 0.1\nshow\nwait 3.1\n"
            + "room alpha 2 3\nroom beta 1 3\nwait 0.1\nclick LobbyUIControl.clickJoinRoom roomBar(Clone)\nwait 0.1\nget PhotonNetwork.room.name");
        Assert.Contains("label lab_maskContent: 快速加入房间失败，请重试", Game.After(output, "show"));
        Assert.Contains("room.name = RID_alpha", output);

        // After the disconnect, the mask shows that the network is connecting. A join and then a
        // create each end on their own failure mask.
        string lost = Game.Run(Game.Login + Lobby + "room alpha 2 3\nwait 0.1\ncall PhotonNetwork.Disconnect\nwait 0.1\nshow\nwait 3\n"
            + "click LobbyUIControl.clickJoinRoom roomBar(Clone)\nwait 0.1\nshow\nwait 3.1\n" + CreateRoom + "show");
        Assert.Contains("label lab_maskContent: 网络连接中...", Game.After(lost, "show"));
        Assert.Contains("label lab_maskContent: 加入房间失败，请重试", Game.After(lost, "show", 2));
        Assert.Contains("label lab_maskContent: 创建房间失败，请重试", Game.After(lost, "show", 3));

        // With beta as the only room, quick join joins it.
        string quick = Game.Run(Game.Login + Lobby + "room beta 1 3\nwait 0.1\nclick LobbyUIControl.clickQuickJoinRoom\nwait 0.1\nget PhotonNetwork.room.name");
        Assert.Contains("room.name = RID_beta", quick);

        // A data folder whose cs2TestConfig.txt holds ForbidenLogin makes both joining a chosen
        // room and quick join show the test-version mask, and no room is ever joined.
        string data = Game.DataCopy();
        File.WriteAllText(Path.Combine(data, "cs2TestConfig.txt"), "ForbidenLogin");
        string test = Game.Run(Game.Login + Lobby + "room beta 1 3\nwait 0.1\nclick LobbyUIControl.clickJoinRoom roomBar(Clone)\nshow\n"
            + "wait 2.1\nclick LobbyUIControl.clickQuickJoinRoom\nshow", "--data", data);
        Assert.Contains("label lab_maskContent: 该客户端为测试版本，禁止加入正式版。", Game.After(test, "show"));
        Assert.Contains("label lab_maskContent: 该客户端为测试版本，禁止加入正式版。", Game.After(test, "show", 2));
        Assert.DoesNotContain("Joined room", test);

        // Without logging in, these two --config entries make creating a room show the new-version
        // mask, and the create-room panel never opens.
        string old = Game.Run("wait 1\nclick DialogControl.clickDialogConfirm\n" + Lobby + "click LobbyUIControl.clickCreateRoom\nshow",
            "--config", "8=3.4", "--config", "9=1");
        Assert.Contains("label lab_maskContent: 客户端发现新版本，请更新。", Game.After(old, "show"));
        Assert.DoesNotContain("panel_createRoom", Game.After(old, "show"));
    }

    [Fact]
    public void EnteringARoomLoadsItsMapAndOffersTheTeams()
    {
        // Three players join after this client, and the 2-second wait prints three connections.
        // Only bob and tom, with teams 1 and 2, are listed, not ann with team 0. This client
        // starts with TeamID 0 and gun index 0, and both team buttons are on.
        string output = Game.Run(Game.Login + Lobby + CreateRoom + "player bob 1\nplayer tom 2\nplayer ann 0\nwait 2\nshow\n"
            + "get PhotonNetwork.player.customProperties\nget BattleUIControl.main_gun_01_index\nget Panel_ZhenYin.btn_choose_police_obj\n"
            + "get Panel_ZhenYin.btn_choose_bandit_obj\nget BattleUIControl.mapID");
        Assert.Contains("Loaded level Map03", output);
        Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(Game.After(output, "wait 2"), "Player connected").Count);
        string battle = Game.After(output, "show");
        Assert.Contains("panels: panel_notice, panel_battle, panel_selectTeam\n", battle);
        Assert.Contains("label lab_playerName: bob\nlabel lab_playerName: tom\n", battle);
        Assert.DoesNotContain("ann", battle);
        Assert.Contains("customProperties = {TeamID: 0}", output);
        Assert.Contains("main_gun_01_index = 0", output);
        Assert.Contains("btn_choose_police_obj (active)", output);
        Assert.Contains("btn_choose_bandit_obj (active)", output);
        Assert.Contains("mapID = 3", output);
    }

    [Fact]
    public void ChoosingATeamSetsItAndTheChoiceFollowsTheCounts()
    {
        // bob on team 1 makes the counts 1 police and 0 bandits, with the police button off. After
        // choosing bandits, TeamID is 2 and the bandit button is off. tom and tim join team 2,
        // making 1 against 3, and then only the police button is on.
        string output = Game.Run(Game.Login + Lobby + CreateRoom + "player bob 1\nwait 3\nshow\nget Panel_ZhenYin.btn_choose_police_obj\n"
            + "get Panel_ZhenYin.btn_choose_bandit_obj\nclick BattleUIControl.clickSelectTeam btn_choose_bandit_obj\nwait 1.1\n"
            + "get PhotonNetwork.player.customProperties\nget Panel_ZhenYin.btn_choose_bandit_obj\nplayer tom 2\nplayer tim 2\nwait 1.1\n"
            + "get Panel_ZhenYin.current_type\nget Panel_ZhenYin.btn_choose_police_obj\nget Panel_ZhenYin.btn_choose_bandit_obj\nshow");
        Assert.Contains("label lab_police_num: 1\nlabel lab_bandit_num: 0\n", Game.After(output, "show"));
        Assert.Contains("btn_choose_police_obj (inactive)", Game.After(output, "get Panel_ZhenYin.btn_choose_police_obj"));
        Assert.Contains("btn_choose_bandit_obj (active)", Game.After(output, "get Panel_ZhenYin.btn_choose_bandit_obj"));
        Assert.Contains("customProperties = {TeamID: 2}", output);
        Assert.Contains("btn_choose_bandit_obj (inactive)", Game.After(output, "get Panel_ZhenYin.btn_choose_bandit_obj", 2));
        Assert.Contains("current_type = 11", output);
        Assert.Contains("btn_choose_police_obj (active)", Game.After(output, "get Panel_ZhenYin.btn_choose_police_obj", 2));
        Assert.Contains("btn_choose_bandit_obj (inactive)", Game.After(output, "get Panel_ZhenYin.btn_choose_bandit_obj", 3));
        Assert.Contains("label lab_police_num: 1\nlabel lab_bandit_num: 3\n", Game.After(output, "show", 2));
    }

    [Fact]
    public void LeavingTheRoomTurnsTheBattlePanelOffAndTheListenerOn()
    {
        // The lobby's audio listener is off while in the room and on again after LeaveRoom, and
        // the battle panel is gone. A second CreateRoom loads Map03 again.
        string output = Game.Run(Game.Login + Lobby + CreateRoom + "wait 2\nget LobbyUIControl.ngui_audioListener.enabled\n"
            + "call PhotonNetwork.LeaveRoom\nwait 0.1\nshow\nget LobbyUIControl.ngui_audioListener.enabled\n" + CreateRoom
            + "wait 2\nstick move_Joystick 1 0\nwait 0.5\nrelease move_Joystick");
        Assert.Contains("enabled = False", Game.After(output, "get LobbyUIControl.ngui_audioListener.enabled"));
        Assert.DoesNotContain("panel_battle", Game.After(output, "show"));
        Assert.Contains("enabled = True", Game.After(output, "get LobbyUIControl.ngui_audioListener.enabled", 2));
        // Another room's map replaces the first one.
        Assert.Equal(2, System.Text.RegularExpressions.Regex.Matches(output, "Loaded level Map03").Count);
        // Pushing the move stick for half a second prints walk_cg 4, and no exception appears
        // anywhere in the run.
        Assert.Contains("walk_cg = 4", Game.After(output, "wait 0.5", 2));
        Assert.DoesNotContain("Exception", output);
    }
}
