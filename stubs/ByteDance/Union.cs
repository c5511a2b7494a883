// Stand-in for the ByteDance.Union ad and sign-in SDK (not rebuilt): Init answers success with empty
// IDs and logs; the real-name callbacks are only kept where the game sets them, for the SDK to call;
// the privacy settings window only logs that it opened.
using System;
using UnityEngine;

namespace ByteDance.Union
{
    public class LGInitSuccessInfo
    {
        public string DeviceID = "", InstallID = "", SsID = "", UserUniqueID = "";
    }

    public static class LGSDKCore
    {
        public static void Init(Action<LGInitSuccessInfo> onSuccess, Action<int, string> onFail)
        {
            Debug.Log("[sdk stand-in] init: success");
            onSuccess(new LGInitSuccessInfo());
        }
    }

    public abstract class LGAbsRealName
    {
        public static Action AntiAddictionCallback;
        public static Action<bool, string> GlobalRealNameSuccessCallback;
        public static Action<int, string> GlobalRealNameFailCallback;
    }

    public class LGAndroidRealName : LGAbsRealName { }

    public class Singeton<T> where T : new()
    {
        static T instance;
        public static T Instance => instance == null ? instance = new T() : instance;
    }
}

namespace ByteDance.Union.PersonalPrivacySetting
{
    public class LGPersonalPrivacySettingService
    {
        public void OpenPersonalPrivacySettingsWindow() => Debug.Log("[sdk stand-in] personal privacy settings window opened");
    }
}
