// 全局配置

using UnityEngine;

/// <summary>
/// Holds global settings: the 2778x1284 design resolution, feature switches and layout values taken
/// from the real screen. Init runs ResetAppLayoutConfig, which reads the screen size and scales the
/// design height to the screen height. It then maps the visible left and right edges into design
/// coordinates. IsInScreen tests points against those edges. Until Init runs, the layout fields
/// keep their defaults.
/// </summary>
public class AppConfig {


    public const int APPDW = 2778;
    public const int APPDH = 1284;
    public const int APPDHALFW = APPDW >> 1;
    public const int APPDHALFH = APPDH >> 1;

    //测试模式
    public static bool EV_DEV = true; //调试模式
    public static bool SWITCH_ACCOUNT = true;//切换账号
    public static bool OPEN_GM = true;//GM功能
    public static bool RES_HOT = false;//下载资源
    public static bool MUL_LANGUAGE = false;//多语言
    public static bool IS_C_LOG = true;//是否C#里面显示日志
    public static bool IS_LOG = false;//是否输出日志
    public static bool OPEN_GUIDE = true;//新手引导
    public static bool OPEN_PAYMENT = false;//启动支付(C#游戏不处理支付)
    /// <summary>
    /// Copied from EV_DEV once, at static initialisation, so setting EV_DEV later does not change
    /// it.
    /// </summary>
    public static bool TEST_MODE = EV_DEV;
    public static bool USE_SDK = true;
    //默认8时区，如果服务器时间有变化，以此时间为准
    public static int TIME_ZONE = 8;
    //---------------------

    public static int APPW = 1389;//当前屏幕宽度
    public static int APPH = 642;//当前屏幕高度
    public static int AppMAXW = APPDW; // 最大长度
    public static int AppMAXH = APPDH; // 最大宽度
    public static int APPOFFSETX = 0;
    public static float APPSCALERATE = 1f;

    // 左右坐标
    public static int APPLEFT = 0;
    public static int APPRIGHT = 0;

    public static int frameRate = 59;
    public static int netFrameRate = 59;
    public static int logSec = 5000;

    public static void Init()
    {
        ResetAppLayoutConfig();
    }

    public static void ResetAppLayoutConfig()
    {
        APPW = Screen.width;
        APPH = Screen.height;
        // Design height over screen height; a 642-pixel-high screen gives 1284 / 642 = 2.0.
        APPSCALERATE = APPDH * 1.0f / APPH;
        APPOFFSETX = APPDHALFW - (AppMAXW >> 1);
        // With a 1389x642 screen: 1389 - (694 * 2.0) = 1, so APPLEFT is 1.
        APPLEFT = APPDHALFW - (int)((APPW >> 1) * APPSCALERATE);
        // Same screen: (int)(1389 * 2.0) + 1 = 2779.
        APPRIGHT = (int)(APPW * APPSCALERATE) + APPLEFT;
        float scaler = APPW * 1.0f / APPH;
        float designScaler = APPDW * 1.0f / APPDH;
        // Screens wider than the 2778x1284 design widen AppMAXW in proportion, e.g. ratio 2.5
        // gives about 3210.
        if (scaler > designScaler)
        {
            AppMAXW = (int)(APPDW * (scaler / designScaler));
            APPOFFSETX = APPDHALFW - (AppMAXW >> 1);
        }
    }

    /// <summary>
    /// Bounds are exclusive, so a point exactly on APPLEFT, APPRIGHT, 0 or APPDH is outside.
    /// </summary>
    public static bool IsInScreen(float x, float y)
    {
        if (x > APPLEFT && x < APPRIGHT && y > 0 && y < APPDH) {
            return true;
        }
        return false;
    }

}
