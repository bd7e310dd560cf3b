/*
 * Drives the shop screen. Item rows are filled from Pool_ItemData. A click maps a row or a
 * recharge card to a pending purchase and opens a confirmation dialog. The confirm handlers then
 * send the purchase or exchange to WebLogic with the player's login name and password. Row
 * positions and item IDs are linked only through the enumeration order of itemDataDict, so
 * updateShopItem and clickBuyShopItem depend on that order being the same between calls.
 */
using UnityEngine;

using CS2WebServer.DataStruct;

public class ShopUIControl : MonoBehaviour {
	
	public GameObject panel_shop;
	public GameObject panel_mainMenu;
	public GameObject panel_exchange;
	public WebLogic webLogic;
	public DialogControl dialogControl;
	public UIInput input_exchangeKOB;
	public MaskUIControl maskUIControl;
	public UISprite[]  sprite_itemsName;
	public UILabel[] lab_itemsIntro;
	public UILabel[] lab_itemsPrice;
	
	public GameObject[] go_KOB;
	public GameObject[] go_YXB;
	
	public UILabel lab_yxb;
	public UILabel lab_kob;
	
	private IAPTools iapTools;
	private float lastCheckShopTime;
	private float CHECK_SHOP_TIME=10f;
	private int exchangeKOBValue; 
	public static int nowBuyItemID=0;    //当前要购买的物品在数据库中的ItemID
	public static byte rechargeOrder=0;  //为SDK充值序列化，0代表10KB，1代表50kB，2代表100kB
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void reloadShopData()
	{
		//场景先不加载商店，因为商店里的道具只有个ID编号，需要去web服务器端读取数据
		webLogic.startReadItemData(true);
		
		//更新玩家的信息
		webLogic.startGetMySelfInfo(GamePlayerInfo.myBaiscInfo.playerLoginName,GamePlayerInfo.myBaiscInfo.playerLoginPwd);
	}
	
	public void updateShopKOBAndYXB()
	{
		lab_kob.text=GamePlayerInfo.myChildGameInfo.goldenMoney.ToString();
		lab_yxb.text=GamePlayerInfo.myChildGameInfo.silverMoney.ToString();
	}
	
	public void updateShopItem()
	{
		int cnt=0;
		// Rows are filled in dictionary key order, one UI slot per item.
		foreach(int itemID in Pool_ItemData.itemDataDict.Keys)
		{
			this.lab_itemsIntro[cnt].text=Pool_ItemData.itemDataDict[itemID].descirbe;

			// A nonzero price1 is shown with the game coin icon (go_YXB); otherwise price2,
			// truncated to int, is shown with the KOB icon.
			if(Pool_ItemData.itemDataDict[itemID].price1!=0)
			{
				this.go_KOB[cnt].SetActive(false);
				this.go_YXB[cnt].SetActive(true);
				
				this.lab_itemsPrice[cnt].text=Pool_ItemData.itemDataDict[itemID].price1.ToString();
			}else
			{
				this.go_KOB[cnt].SetActive(true);
				this.go_YXB[cnt].SetActive(false);
				
				this.lab_itemsPrice[cnt].text=((int)Pool_ItemData.itemDataDict[itemID].price2).ToString();
			}
			
			cnt++;
		}
		
	}
	
	
	public void clickShopBackToMenu()
	{
		panel_shop.SetActive(false);
		panel_mainMenu.SetActive(true);
	}
	
	public void clickShopBackToMenu_old()
	{
		panel_shop.SetActive(false);
	}
	
	public void clickExchangeKOBToYXB()
	{
		panel_exchange.SetActive(true);
	}
	
	public void clickGuanFangRecharge()
	{
		// Opens the web server's gfcz.aspx page in the platform browser.
		Application.OpenURL(ServerConfigData._Instance.webServerURL+"/gfcz.aspx");
	}

	public void clickBuyShopItem()
	{
		try{

			if(UICamera.selectedObject.name.Trim().Equals("bar_shopBGMoney1"))
			{
				// The three recharge cards pass 10,1 / 50,5 / 100,10 to the dialog and set
				// rechargeOrder to 0, 1 or 2.
				this.dialogControl.showShopBuyKOB(10,1);
				rechargeOrder=0;
				return;
			}else if(UICamera.selectedObject.name.Trim().Equals("bar_shopBGMoney2"))
			{
				this.dialogControl.showShopBuyKOB(50,5);
				rechargeOrder=1;
				return;
			}else if(UICamera.selectedObject.name.Trim().Equals("bar_shopBGMoney3"))
			{
				this.dialogControl.showShopBuyKOB(100,10);
				rechargeOrder=2;
				return;
			}
			   
			// Other rows carry their slot index after the first 10 characters of the name, counted
			// in the same order that updateShopItem used.
			int itemOrder = System.Convert.ToInt32(UICamera.selectedObject.name.Substring(10,UICamera.selectedObject.name.Length-10));
			int cnt=0;

			// If no slot matches, nowBuyItemID keeps its previous value.
			foreach(int itemID in Pool_ItemData.itemDataDict.Keys)
			{
				if(itemOrder==cnt)
				{
					nowBuyItemID=itemID;
					break;
				}
				cnt++;
			}

            print(itemOrder + ":" + nowBuyItemID); 
			
			string priceUnit="游戏币";
			int priceNum=Pool_ItemData.itemDataDict[nowBuyItemID].price1;
			// Same currency rule as updateShopItem: price1 when nonzero, otherwise price2.
			if(Pool_ItemData.itemDataDict[nowBuyItemID].price1==0)
			{
				priceUnit="KO币";
				priceNum=(int)Pool_ItemData.itemDataDict[nowBuyItemID].price2;
			}
			
			string timeLimited="无限制";
			// expTime is treated as hours and split into days and hours, e.g. 50 gives 2 days and
			// 2 hours; a value of 0 or less shows no limit.
			if(Pool_ItemData.itemDataDict[nowBuyItemID].expTime>0)
			{
				int day=Pool_ItemData.itemDataDict[nowBuyItemID].expTime/24;
				int hour=Pool_ItemData.itemDataDict[nowBuyItemID].expTime%24;
				timeLimited=day+"天"+hour+"小时";
			}

			this.dialogControl.showShopBuyItem(nowBuyItemID,priceNum,priceUnit,timeLimited);
			
		}catch(System.Exception e)
		{
			
		}
		
	}
	
	public void clickBuyConfirm()
	{
		// The two checks are independent: an item with both prices zero sends both requests, and
		// one with both prices nonzero sends neither.
		if(Pool_ItemData.itemDataDict[nowBuyItemID].price1==0)
		{
			this.webLogic.startBuyItemWithKOB(GamePlayerInfo.myBaiscInfo.playerLoginName,GamePlayerInfo.myBaiscInfo.playerLoginPwd,nowBuyItemID);
		}
		
		if(Pool_ItemData.itemDataDict[nowBuyItemID].price2==0)
		{
			this.webLogic.startBuyItemWithYXB(GamePlayerInfo.myBaiscInfo.playerLoginName,GamePlayerInfo.myBaiscInfo.playerLoginPwd,nowBuyItemID);
		}
	}
	
	public void clickBuyCancle()
	{
		
	}
	
	public void clickExchangeConfirm()
	{
		
		// Only whole numbers pass. If the amount exceeds the player's goldenMoney, a 3-second mask
		// is shown and the panel stays open.
		if(int.TryParse(input_exchangeKOB.value.Trim(),out exchangeKOBValue))
		{
			exchangeKOBValue=System.Convert.ToInt32(input_exchangeKOB.value.Trim());

			if(exchangeKOBValue>GamePlayerInfo.myChildGameInfo.goldenMoney)
			{
				this.maskUIControl.showMask("需要兑换的KO币数量不足，请购买。",false,3f);
			}else
			{
				// The parsed value is written back, which normalizes the input text, e.g. "007"
				// becomes "7".
				input_exchangeKOB.value=exchangeKOBValue.ToString();
				this.webLogic.startKOBExchangeYXB(GamePlayerInfo.myBaiscInfo.playerLoginName,GamePlayerInfo.myBaiscInfo.playerLoginPwd,this.exchangeKOBValue);
				panel_exchange.SetActive(false);
			}
			
		}else
		{
			this.maskUIControl.showMask("请输入正确的数值",false,3f);
		}
		
	}
	
	public void clickExchangeCancle()
	{
		panel_exchange.SetActive(false);
	}
	
	public void OnExchangeKOBValueSubmit()
	{
		print("OnExchangeKOBValueSubmit");
	}
}
