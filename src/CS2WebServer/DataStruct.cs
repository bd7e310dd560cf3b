/*
 * Plain data classes with public fields and no logic. The item, weapon, VIP, AI, room and wave
 * records fill the static collections of the Pool_ classes. The player account and in-game money
 * records are held by GamePlayerInfo. WeaponScript reads WeaponData for damage and clip sizes.
 */
using System;

namespace CS2WebServer.DataStruct
{
	public class MonsterOneWaveData
	{
		public byte waveLevel;
		public float waveTime;
		public float monster1Damage;
		public float monster1Life;
		public float monster1Speed;
		public float monster2Damage;
		public float monster2Life;
		public float monster2Speed;
		public int goldenMoney;
		public float monster1Rate;
		public string createMNumByPlayerNum;
	}

	public class ItemData
	{
		public int itemID;
		public string itemName;
		public string descirbe;
		public int price1;
		public float price2;
		public float price3;
		public int expTime;
	}

	public class VIPData
	{
		public byte vipLevel;
		public string vipOpenGuns;
	}

	public class WeaponData
	{
		public int itemID;
		public float damage;
		/// <summary>
		/// maxBullet counts every round the weapon starts with, the clip included. WeaponScript
		/// loads maxBulletPerClip and keeps the rest in reserve, so 90 and 30 give 30 loaded and 60
		/// spare.
		/// </summary>
		public int maxBullet;
		public int maxBulletPerClip;
	}

	public class AIGolbeData
	{
		public int AITotalMaxNum;
		public int AINowUsedNum;
	}

	public class AIData
	{
		public byte mapID;
		public byte AILevel;
		public byte AIWaitTime;
		public byte AIMaxNumWhenEnter;
	}

	public class RoomVirData
	{
		public byte lobbyID;
		public string roomName;
		public byte mapID;
		public byte playerNumPercentage;
	}

	public class ItemDataInGame
	{
		public int itemID;
		public DateTime buyItemStartTime;
		public DateTime buyItemEndTime;
	}

	public class PlayerBasicInfo
	{
		public string playerID;
		public string playerLoginName;
		public string playerLoginPwd;
		public string playerName;
		public string Email;
		public string Tel;
		public bool isQuickReg;
	}

	public class PlayerChildGameInfo
	{
		public int goldenMoney;
		public int silverMoney;
		public int moneyEx1;
		public int moneyEx2;
		public int moneyEx3;
		public int score;
		public int killPoint;
		public int deadPoint;
	}
}
