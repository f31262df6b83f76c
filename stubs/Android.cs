// Stand-in for the phone's Java side (not its code): UnityPlayer's current activity. Each call
// is logged; the calls the Java side answers get their answer as a message to the object named
// AndroidObj at the next frame. The rewarded video always completes. The channel that
// "Version" answers comes from the ANDROID_CHANNEL setting (Vivo, Oppo or Other; default Other).
// When the game reaches the Unity player, the Java side sends LorbetraPay its two switches once:
// javaToU3d_isShowNotice and javaToU3d_isShowShop, from the ANDROID_NOTICE and ANDROID_SHOP
// settings ("0" or "1"; default "0"). It never pays a purchase.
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

        public AndroidJavaClass(string className)
        {
            Engine.Post("LorbetraPay", "javaToU3d_isShowNotice", Environment.GetEnvironmentVariable("ANDROID_NOTICE") ?? "0");
            Engine.Post("LorbetraPay", "javaToU3d_isShowShop", Environment.GetEnvironmentVariable("ANDROID_SHOP") ?? "0");
        }

        public T GetStatic<T>(string fieldName) => (T)(object)activity;
    }
}
