/*
 * Static holders for the account and money records of the local player and of another player, plus
 * the local player's owned items. All start as empty instances rather than null.
 */
using System.Collections.Generic;
using CS2WebServer.DataStruct;

public class GamePlayerInfo {

	public static PlayerBasicInfo myBaiscInfo = new PlayerBasicInfo();
	public static PlayerBasicInfo otherPlayerBaiscInfo = new PlayerBasicInfo();

	public static PlayerChildGameInfo myChildGameInfo = new PlayerChildGameInfo();
	public static PlayerChildGameInfo otherPlayerChildGameInfo = new PlayerChildGameInfo();

	public static List<ItemDataInGame> myItemList = new List<ItemDataInGame>();
}
