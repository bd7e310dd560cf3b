/*
 * Bridges C# calls into the current Android activity for MM billing. Each method fetches the
 * activity through Unity's UnityPlayer class and invokes a Java method by name with the given
 * arguments. One lazily created instance is shared through Instance. The billing calls pass a
 * GameObject name and a method name through to the Java side as plain strings.
 */
using CS2WebServer.DataStruct;
using UnityEngine;

public class BuyTools
{
    private static BuyTools _instance;

    public static BuyTools Instance
    {
        get
        {
            // Created on first access and reused on every later access.
            if (_instance == null)
            {
                _instance = new BuyTools();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The using blocks release the JNI references to the UnityPlayer class and the activity once
    /// the Java call returns.
    /// </summary>
    public void initMMIAP(string appID, string appKEY)
    {
        //初始化MM计费接口
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
	    	jo.Call("initMMIAP", appID, appKEY);
		}
    }

    public void DoMMBilling(string payCode, string gameObject, string runtimeScriptMethod)
    {
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
	    	jo.Call("DoMMBilling", payCode, gameObject, runtimeScriptMethod);
		}
    }
    
    /// <summary>
    /// Calls the same Java method name as the other overload, with the item count added as an int
    /// between the pay code and the GameObject name.
    /// </summary>
    public void DoMMBilling(string payCode, int itemNum, string gameObject, string runtimeScriptMethod)
    {
        //不知几次，有传过来的数量
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
	    	jo.Call("DoMMBilling", payCode, itemNum, gameObject, runtimeScriptMethod);
		}
    }

    /// <summary>
    /// Also forwards its five strings to the activity's DoMMBilling method, so the Java side can
    /// only tell this call apart from the three- and four-argument calls by its argument list.
    /// </summary>
    public void sendSmsAndroid(string CPID, string CPServiceID,
                               string ConsumeCode, string destinationAddress, string CPParam)
    {
		
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
		{
	    	jo.Call("DoMMBilling", CPID, CPServiceID, ConsumeCode, destinationAddress, CPParam);
		}
    }
}
