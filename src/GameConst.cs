/*
 * Static lookup tables: the child server address lists, plus per-map arrays read at map ID minus
 * 1, so map 1 gives Map01, icon_map01 and 8 players.
 */
using System.Collections.Generic;

public class GameConst {

	public static List<string> LIST_CHILD_SERVER_IP = new List<string>();
	public static List<int> LIST_CHILD_SERVER_PORT = new List<int>();

	//按地图ID-1取值
	public static string[] MAPS_SCENE_NAME = {"Map01", "Map02", "Map03", "Map04"};
	public static string[] MAPS_ICON_NAME = {"icon_map01", "icon_map02", "icon_map03", "icon_map04"};
	public static int[] MAPS_MAX_PLAYER_NUM = {8, 10, 12, 16};

	//按gameMode取值
	public static string[] GAME_MODE_NAME = {"僵尸单机模式", "僵尸多人模式", "死斗单机模式", "死斗多人模式", "团队死斗单机模式", "团队死斗多机模式"};
}
