/*
 * Holds server addresses, update flags and timing values in one object, reached through the static
 * _Instance field, which stays null until something assigns it.
 */
namespace CS2WebServer.DataStruct
{
	public class ServerConfigData
	{
		public static ServerConfigData _Instance;

		public string mainServerIPAndPort;
		public int childServersNum;
		public string childServersIPAndPort;
		public string childServersName;
		public string webServerURL;
		public string cdnServersURL;
		public string channelsName;
		public string channelsURL;
		public float version;
		public bool isNeedForceUpdateClient;
		public float checkPlayerNotPlayTimeNormal;
		public float checkPlayerNotPlayTimeGold;
		public string roomsNum;
	}
}
