// Stand-in for Unity's Android bridge (a device is not rebuilt): the activity prints each call it
// gets, and a billing call is answered unpaid: "0" goes back to the callback, as a refused payment.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            if (methodName != "DoMMBilling" || args.Length < 3) return;
            GameObject callback = GameObject.Find(Convert.ToString(args[args.Length - 2]));
            if (callback != null) callback.SendMessage(Convert.ToString(args[args.Length - 1]), "0");
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T GetStatic<T>(string fieldName)
        {
            return (T)(object)new AndroidJavaObject(className + "." + fieldName);
        }
    }
}
