/*
 * Holds in-app purchase state for two sales channels, MM and Huawei, chosen by the static quDaoID.
 * buyItem records which pay code slot is being bought, clears isReceiveCallBack and stamps the
 * start time. The result later arrives as a string in OnBillingResult, which parses it per
 * channel, sets isReceiveCallBack and isBuySuccessful, and calls doBuySuccessful or doBuyFailed.
 * The static isInitSellChannel flag lets initSellChannel do its work at most once per process.
 */
using CS2WebServer.DataStruct;
using UnityEngine;

public class IAPTools : MonoBehaviour
{

    //是否为in_app_purchase版本
    public static bool isNoIAPVersion;

    /// <summary>
    /// When a Huawei success arrives, this slot picks the pay code passed on to doBuySuccessful.
    /// </summary>
    public static byte nowBuyItemOrder=0;  //当前要购买的物品在IAP_PayCode中的出序列
	
	 //销售渠道
	public const byte QD_MM = 0;//MM渠道
	public const byte QD_HUAWEI = 1;//华为渠道
	/// <summary>
	/// The coin constants of both channels reuse the values 0 and 1, so they only have meaning
	/// together with quDaoID.
	/// </summary>
	public const byte MM_COIN1=0; 
	public const byte MM_COIN2=1;
	public const byte HUAWEI_COIN1=0;
	public const byte HUAWEI_COIN2=1;
	
	//根据相应地区设置渠道ID，0代表mm,1代表华为
	public static byte quDaoID = QD_HUAWEI;
	
	//销售渠道是否已初始化
	public static bool isInitSellChannel=false;
	
	//判断购买回调是否接受到
	public static bool isReceiveCallBack=false;

	//判断是否购买成功的回调
	public static bool isBuySuccessful=false;
	
	private float startBuyTime=0f;
	private float initTime=0f;
	

    //MM的接口
    public string appMMID = "YOUR_MM_APP_ID";
    public string appMMKey = "YOUR_MM_APP_KEY";

    public string[] MM_PayCode;
	public string[] HUAWEI_PayCode;

	void Start ()
	{	

        // The channel is set up here only when isNoIAPVersion is true; otherwise the first buyItem
        // call sets it up.
        if (isNoIAPVersion)
        {
            initSellChannel();
        }
			
		initTime=Time.time;

        // Keeps this object alive across scene loads, so OnBillingResult still has a receiver
        // after the menu scene changes.
        DontDestroyOnLoad(gameObject);
    }
	
	
	void Update ()
	{
		
	}

    public void doBuySuccessful(string paycode)
    {

    }

    public void doBuyFailed()
    {

    }
	
	public void initSellChannel()
	{
		
		// Static guard: a second call, from any instance, returns without doing anything.
		if(isInitSellChannel)
		{
			return;
		}
		
		isInitSellChannel=true;

		switch (quDaoID)
		{
		case QD_MM:
            print("init mm channel");
			break;
		case QD_HUAWEI:

			break;
		}
	}
	
	
	//接收来自Android的注册结果
    public void OnBillingResult(string message)
    {
		switch (quDaoID)
		{
            case QD_HUAWEI:
			isReceiveCallBack=true;
            // A Huawei success needs the trimmed message to be exactly "1"; anything else,
            // including "1" followed by more text, counts as a failure.
            if (message.Trim().Equals("1"))
            {
				print("huawei dosuccess");
				// The pay code comes from the slot that buyItem stored, not from the message.
				doBuySuccessful(HUAWEI_PayCode[nowBuyItemOrder]);
				isBuySuccessful=true;
            }
            else
            {
				doBuyFailed();
				isBuySuccessful=false;
            }
			break;
		case QD_MM:

			// An MM success only needs a leading "1", because the message also carries
			// comma-separated key:value fields.
			bool isSuccess=message.Trim().StartsWith("1");
			isReceiveCallBack=true;
			if(isSuccess)
			{

				string[] messageArray = message.Split(',');
				string leftday=string.Empty;
				string orderID=string.Empty;
				string paycode=string.Empty;
				string tradeID=string.Empty;
				string ordertype=string.Empty;
				
				// Each field is matched by substring, and its value is the text between the first
				// and second colon, e.g. "OrderID:123" gives "123"; fields that never appear stay
				// empty.
				for(int i=0;i<messageArray.Length;i++)
				{
					if(messageArray[i].Contains("leftday"))
					{
						 leftday=messageArray[i].Split(':')[1];
					}else if(messageArray[i].Contains("OrderID"))
					{
						 orderID=messageArray[i].Split(':')[1];

					}else if(messageArray[i].Contains("Paycode"))
					{
						paycode=messageArray[i].Split(':')[1];
					}else if(messageArray[i].Contains("tradeID"))
					{
						tradeID=messageArray[i].Split(':')[1];
					}else if(messageArray[i].Contains("ORDERTYPE"))
					{
						ordertype=messageArray[i].Split(':')[1];
					}
				}
				
				print("leftday "+leftday);
				print("orderID "+orderID);
				print("paycode "+paycode);
				print("tradeID "+tradeID);
				print("ordertype "+ordertype);

                // Unlike the Huawei branch, the flag is set before doBuySuccessful runs, and the
                // pay code passed is the one parsed from the message.
                isBuySuccessful = true;
				doBuySuccessful(paycode);
				
			}else
			{
				print("failed reason "+message.Trim());
				isBuySuccessful=false;
			
                doBuyFailed();
			}
			break;
	
		}
    }
	
	public void buyItem(byte iapOrder)
	{
		initSellChannel();
		nowBuyItemOrder=iapOrder;
		// Cleared here so that a later true value can only come from this purchase's callback.
		isReceiveCallBack=false;
		startBuyTime=Time.time;
		switch (quDaoID)
		{
		case QD_MM:
			break;
		case QD_HUAWEI:
			
			break;
		}
	}
	
	
	public void buyItem(byte iapOrder,int itemNum)
	{
		initSellChannel();
		nowBuyItemOrder=iapOrder;
		isReceiveCallBack=false;
		startBuyTime=Time.time;

		switch (quDaoID)
		{
		case QD_MM:
			
			break;
		case QD_HUAWEI:
			
			break;
			
		}
	}
	
	
}
