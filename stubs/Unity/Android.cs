// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and, behind it, the
// DownJoy platform SDK: the platform's login window is the account the user typed (DownJoy.account),
// and its answers come back as Unity messages to the object the game named at init; a charge
// always answers unpaid.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public virtual void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaObject " + className + "." + methodName + " (no Android here)");
        }
        public virtual T Call<T>(string methodName, params object[] args) { return default(T); }
        public virtual T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)DownJoy.activity;
            }
            return default(T);
        }
        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// <summary>The DownJoy platform SDK as the game's activity sees it.</summary>
    public class DownJoy : AndroidJavaObject
    {
        internal static readonly DownJoy activity = new DownJoy();
        /// <summary>The account the user typed into the platform's login window; null: nobody logged in.</summary>
        public static string account;
        /// <summary>The object the platform's callbacks go to, as the game gave it at init.</summary>
        public static string receiver;

        DownJoy() : base("com.downjoy.Activity") { }

        public override void Call(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "init":
                    receiver = (string)args[0];
                    break;
                case "login":
                    if (string.IsNullOrEmpty(account)) return;
                    string token = Guid.NewGuid().ToString("N");
                    Send("OnLoginResult", string.Format("uid={0}&token={1}&nick={0}", account, token));
                    break;
                case "logout":
                    Send("OnLogout", "Logout");
                    break;
                case "recharge":
                    // Billing: nothing is ever paid.
                    Send("onRechargeFinished", "unpaid");
                    break;
                default:
                    base.Call(methodName, args);
                    break;
            }
        }

        /// <summary>A platform callback: the message reaches the game's object on the next frame.</summary>
        public static void Send(string method, string message)
        {
            Engine.Post(() =>
            {
                GameObject go = GameObject.Find(receiver ?? string.Empty);
                if (go != null) go.SendMessage(method, message, SendMessageOptions.DontRequireReceiver);
            });
        }
    }
}
