// Stand-in for Unity's Android bridge, which here stands in for the native ad and billing SDK: each call is printed as
// "[android] Method(args)" and kept in Calls. It answers nothing, except "Pay": billing always answers unpaid, on the
// next frame, with IsPayOkCallBack "false|<payCardId>|" sent to PayCardTool(Instance). Nothing makes it answer paid.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        /// <summary>Every call made, as "Method(arg1, arg2)", for the tests to read.</summary>
        public static List<string> Calls = new List<string>();
        public string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string fieldName) where T : class
        {
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(fieldName) : null;
        }

        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }

        public void Call(string methodName, params object[] args)
        {
            string call = methodName + "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")";
            Calls.Add(call);
            System.Console.WriteLine("[android] " + call);
            if (methodName == "Pay" && args.Length > 0)
            {
                string answer = "false|" + args[0] + "|";
                Engine.NextFrame(() => Engine.Send("PayCardTool(Instance)", "IsPayOkCallBack", answer));
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
