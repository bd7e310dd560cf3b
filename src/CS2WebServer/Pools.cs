/*
 * Static, process-wide collections of the DataStruct records; code elsewhere fills them, and every
 * reader shares the same instances. WeaponScript looks up weaponDataDict by its index in
 * WeaponManager.allWeapons, so that key must be present before a weapon starts.
 */
using System.Collections.Generic;

namespace CS2WebServer.DataStruct
{
	public class Pool_MonsterWave
	{
		public static List<MonsterOneWaveData> monsterWaveDataList = new List<MonsterOneWaveData>();
	}

	public class Pool_ItemData
	{
		public static Dictionary<int, ItemData> itemDataDict = new Dictionary<int, ItemData>();
	}

	public class Pool_VIP
	{
		public static List<VIPData> vipList = new List<VIPData>();
	}

	public class Pool_Weapon
	{
		public static Dictionary<int, WeaponData> weaponDataDict = new Dictionary<int, WeaponData>();
	}

	public class Pool_AI
	{
		public static AIGolbeData aiGolbeData = new AIGolbeData();
		public static Dictionary<byte, AIData> aiDataDict = new Dictionary<byte, AIData>();
	}

	public class Pool_RoomList
	{
		/// <summary>
		/// Each lobby has its own list, so the three lists are filled and read apart.
		/// </summary>
		public static List<RoomVirData> lobby1RoomList = new List<RoomVirData>();
		public static List<RoomVirData> lobby2RoomList = new List<RoomVirData>();
		public static List<RoomVirData> lobby3RoomList = new List<RoomVirData>();
	}
}
