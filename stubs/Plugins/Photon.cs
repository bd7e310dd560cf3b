// Stand-in for Photon (a game server is not rebuilt): plain and in-process. The host starts servers
// at addresses; each keeps its rooms and players. Callbacks reach, on the next frame, every script
// on an active object that has a method of that name.
using System.Collections.Generic;
using UnityEngine;

namespace ExitGames.Client.Photon
{
    // A missing key reads as null.
    public class Hashtable : System.Collections.Hashtable
    {
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
    }
}

public enum ConnectionState { Disconnected, Connected, Disconnecting }

public class ServerSettings
{
    public enum HostingOption { NotSet, SelfHosted, OfflineMode }

    public HostingOption HostType = HostingOption.NotSet;
    public string AppID = "self-hosted";
}

public class PhotonPlayer
{
    public string name = string.Empty;
    public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();

    public void SetCustomProperties(ExitGames.Client.Photon.Hashtable propertiesToSet)
    {
        // This stub stores null values and non-string keys as given. Photon merges only string
        // keys and removes any key whose value is null.
        foreach (object key in propertiesToSet.Keys) customProperties[key] = propertiesToSet[key];
    }
}

public class RoomInfo
{
    public string name;
    public int maxPlayers;
    public bool open = true;
    public bool visible = true;
    public ExitGames.Client.Photon.Hashtable customProperties = new ExitGames.Client.Photon.Hashtable();
    internal List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal string[] propsListedInLobby = new string[0];

    public int playerCount { get { return players.Count; } }

    // What a client in the lobby sees: only the properties listed in the lobby.
    internal RoomInfo Listing()
    {
        RoomInfo info = new RoomInfo();
        info.name = name;
        info.maxPlayers = maxPlayers;
        info.players = players;
        foreach (string key in propsListedInLobby) info.customProperties[key] = customProperties[key];
        return info;
    }
}

public class Room : RoomInfo
{
    internal Room(string name, int maxPlayers, ExitGames.Client.Photon.Hashtable props, string[] propsInLobby)
    {
        this.name = name;
        this.maxPlayers = maxPlayers;
        customProperties = props;
        propsListedInLobby = propsInLobby;
    }
}

// A server the host started at an address.
public class PhotonServer
{
    private static Dictionary<string, PhotonServer> servers = new Dictionary<string, PhotonServer>();
    internal List<Room> rooms = new List<Room>();

    public static PhotonServer Start(string ip, int port)
    {
        PhotonServer server = new PhotonServer();
        servers[ip + ":" + port] = server;
        return server;
    }

    internal static PhotonServer At(string ip, int port)
    {
        PhotonServer server;
        servers.TryGetValue(ip + ":" + port, out server);
        return server;
    }

    // The server the local client is connected to.
    public static PhotonServer Current { get { return PhotonNetwork.server; } }

    // Another client's room, as a player elsewhere would create it.
    public Room AddRoom(string name, ExitGames.Client.Photon.Hashtable props, string[] propsInLobby, int maxPlayers)
    {
        PhotonPlayer creator = new PhotonPlayer();
        creator.name = name + "_owner";
        Room room = new Room(name, maxPlayers, props, propsInLobby);
        room.players.Add(creator);
        rooms.Add(room);
        PhotonNetwork.RoomListChanged(this);
        return room;
    }

    // Another client joining the local client's room, in the team given.
    public void AddPlayer(string name, byte teamID)
    {
        Room room = PhotonNetwork.room;
        if (room == null) return;
        PhotonPlayer p = new PhotonPlayer();
        p.name = name;
        p.customProperties["TeamID"] = teamID;
        room.players.Add(p);
        PhotonNetwork.Queue("OnPhotonPlayerConnected", p);
        PhotonNetwork.RoomListChanged(this);
    }

    internal Room Find(string name)
    {
        foreach (Room r in rooms) if (r.name == name) return r;
        return null;
    }
}

public static class PhotonNetwork
{
    private class Callback
    {
        public string method;
        public object arg;
    }

    private static List<Callback> queue = new List<Callback>();
    private static GameObject dispatcher;
    internal static PhotonServer server;

    public static ServerSettings PhotonServerSettings = new ServerSettings();
    public static bool isMessageQueueRunning = true;
    public static ConnectionState connectionState = ConnectionState.Disconnected;
    public static PhotonPlayer player = new PhotonPlayer();
    public static Room room;

    public static bool connected { get { return connectionState == ConnectionState.Connected; } }

    public static string playerName
    {
        get { return player.name; }
        set { player.name = value; }
    }

    public static PhotonPlayer[] playerList
    {
        get { return room == null ? new PhotonPlayer[] { player } : room.players.ToArray(); }
    }

    internal static void Queue(string method, object arg)
    {
        Callback c = new Callback();
        c.method = method;
        c.arg = arg;
        queue.Add(c);
        if (dispatcher == null)
        {
            dispatcher = new GameObject("PhotonMono");
            UnityEngine.Object.DontDestroyOnLoad(dispatcher);
        }
        if (dispatcher.GetComponent<PhotonDispatcher>() == null) dispatcher.AddComponent<PhotonDispatcher>();
    }

    internal static void Deliver()
    {
        while (isMessageQueueRunning && queue.Count > 0)
        {
            Callback c = queue[0];
            queue.RemoveAt(0);
            // As Photon's, a disconnect ends when its callback comes.
            if (c.method == "OnDisconnectedFromPhoton") connectionState = ConnectionState.Disconnected;
            foreach (GameObject go in Host.AllObjects())
                if (go.activeInHierarchy) Messages.Send(go, c.method, c.arg, c.arg != null, false);
        }
    }

    internal static void RoomListChanged(PhotonServer changed)
    {
        if (connected && server == changed && room == null) Queue("OnReceivedRoomListUpdate", null);
    }

    public static bool Connect(string serverAddress, int port, string appID, string gameVersion)
    {
        Debug.Log("PhotonNetwork.Connect " + serverAddress + ":" + port);
        server = PhotonServer.At(serverAddress, port);
        if (server == null)
        {
            connectionState = ConnectionState.Disconnected;
            Queue("OnFailedToConnectToPhoton", null);
            return false;
        }
        connectionState = ConnectionState.Connected;
        Queue("OnConnectedToPhoton", null);
        Queue("OnJoinedLobby", null);
        Queue("OnReceivedRoomListUpdate", null);
        return true;
    }

    public static void Disconnect()
    {
        if (room != null) LeaveServerRoom();
        connectionState = ConnectionState.Disconnecting;
        server = null;
        Queue("OnDisconnectedFromPhoton", null);
    }

    public static RoomInfo[] GetRoomList()
    {
        List<RoomInfo> list = new List<RoomInfo>();
        if (connected)
            foreach (Room r in server.rooms)
                if (r.visible) list.Add(r.Listing());
        return list.ToArray();
    }

    public static void CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers, ExitGames.Client.Photon.Hashtable customRoomProperties, string[] propsToListInLobby)
    {
        if (!connected || room != null || server.Find(roomName) != null)
        {
            Queue("OnPhotonCreateRoomFailed", null);
            return;
        }
        Room r = new Room(roomName, maxPlayers, customRoomProperties, propsToListInLobby);
        r.visible = isVisible;
        r.open = isOpen;
        server.rooms.Add(r);
        Enter(r);
        Queue("OnCreatedRoom", null);
        Queue("OnJoinedRoom", null);
    }

    public static void JoinRoom(string roomName)
    {
        Room r = connected && room == null ? server.Find(roomName) : null;
        // A maxPlayers of 0 refuses every join here, whereas Photon reads 0 as no player limit.
        if (r == null || !r.open || r.playerCount >= r.maxPlayers)
        {
            Queue("OnPhotonJoinRoomFailed", null);
            return;
        }
        Enter(r);
        Queue("OnJoinedRoom", null);
    }

    public static void JoinRandomRoom()
    {
        if (connected && room == null)
            foreach (Room r in server.rooms)
                if (r.open && r.playerCount < r.maxPlayers)
                {
                    Enter(r);
                    Queue("OnJoinedRoom", null);
                    return;
                }
        Queue("OnPhotonRandomJoinFailed", null);
    }

    public static void LeaveRoom()
    {
        if (room == null) return;
        LeaveServerRoom();
        Queue("OnLeftRoom", null);
    }

    private static void Enter(Room r)
    {
        r.players.Add(player);
        room = r;
    }

    private static void LeaveServerRoom()
    {
        room.players.Remove(player);
        if (room.playerCount == 0 && server != null) server.rooms.Remove(room);
        room = null;
        if (server != null) RoomListChanged(server);
    }
}

// Delivers the queued callbacks each frame, while the message queue runs.
public class PhotonDispatcher : UnityEngine.MonoBehaviour
{
    void Update()
    {
        PhotonNetwork.Deliver();
    }
}
