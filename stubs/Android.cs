// Stand-in for the phone's Java side (not its code): UnityPlayer's current activity. Each call
// is logged; the calls the Java side answers get their answer as a message to the object named
// AndroidObj at the next frame. The rewarded video always completes. The channel that
// "Version" answers comes from the ANDROID_CHANNEL setting (Vivo, Oppo or Other; default Other).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Android activity: " + methodName + "(" + string.Join(", ", args) + ")");
            switch (methodName)
            {
                case "GameVideo1":
                    Engine.Post("AndroidObj", "AdSuccessCallBack", args[0]);
                    break;
                case "Version":
                    Engine.Post("AndroidObj", "SetVersion", Environment.GetEnvironmentVariable("ANDROID_CHANNEL") ?? "Other");
                    break;
                case "Exit":
                    Application.Quit();
                    break;
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        static readonly AndroidJavaObject activity = new AndroidJavaObject();

        public AndroidJavaClass(string className) { }

        public T GetStatic<T>(string fieldName) => (T)(object)activity;
    }
}
