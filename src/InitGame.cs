/*
 * Starts the app: Start sets up the resource kit, turns all audio off and loads two sprite
 * atlases. It then opens the main UI directly when AppConfig.USE_SDK is false. Otherwise it checks
 * connectivity: with no network it shows a notice whose OK command quits, and with a network it
 * shows the Logo UI and initializes LGSDK and its real-name callbacks. The anti-addiction
 * confirmation and a failed or cancelled verification both close the app. OnDestroy returns the
 * resource loader to its cache.
 */
using ByteDance.Union;
using QFramework;
using QFramework.Example;
using Star.Venus;
using System;
using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// 登录
/// </summary>
public class InitGame : MonoBehaviour
{
    /// <summary>
    /// Allocated when the component is created and recycled in OnDestroy.
    /// </summary>
    ResLoader loader = ResLoader.Allocate();

    /// <summary>
    /// 防沉迷,回调事件
    /// </summary>
    public UnityEvent onAntiAddictionCallback = new UnityEvent();

    //LGSDK实名认证接口
    ByteDance.Union.LGAbsRealName realName;

    void Start()
    {
        ResKit.Init();
        AudioKit.Settings.IsSoundOn.Value=false;
        AudioKit.Settings.IsMusicOn.Value = false;    
        AudioKit.Settings.IsVoiceOn.Value = false;
        // The common and icon atlases load before any UI is opened.
        AtlasManager.Instance.LoadSpriteAtlas("commonatlas");
        AtlasManager.Instance.LoadSpriteAtlas("iconatlas");

        if (AppConfig.USE_SDK)
        {
            if (!IsHaveNet())
            {
                //没有网络
                Debug.Log("没有网,准备退出游戏");
                // The notice's okCommand is CMD_ExitGame, so confirming it quits the app.
                WindowManager.Instance.OpenUI<NoticeTips>(new NoticeTipsData()
                {
                    title = null,
                    type = 0,
                    content = "当前无网络连接,请检查网络后再试",
                    okCommand = new CMD_ExitGame()
                });
            }
            else
            {
                //有网络
                WindowManager.Instance.OpenUI<Logo>(UILevel.PopUI);
                // The Logo opens before SDK init, and the init result is only logged; nothing here
                // branches on success or failure.
                InitSDK();
            }
        }
        else
        {
            WindowManager.Instance.InitMainUI();
        }
    }
    /// <summary>
    /// 初始化头条,SDK
    /// </summary>
    private void InitSDK()
    {
        //初始化LGSDK
        LGSDKCore.Init(lgInitSuccessInfo =>
        {
            Debug.Log("初始化成功");
            Debug.Log("deviceID = " + lgInitSuccessInfo.DeviceID + "--installID =  " + lgInitSuccessInfo.InstallID + "--ssID = " + lgInitSuccessInfo.SsID + "--userUniqueID=" + lgInitSuccessInfo.UserUniqueID);
        }, (errorCode, errorMessage) =>
        {
            Debug.Log("初始化失败");
            Debug.Log(String.Format("Init Fail errCode = {0}, errMessage = {1}",
                errorCode, errorMessage));
        });
        /*实名认证*/
        realName = new LGAndroidRealName();

        //初始化回调
        LGAbsRealName.AntiAddictionCallback = () =>
        {
            Debug.Log("绑定防沉迷回调,点击防沉迷弹框确认按钮时触发");
            CloseAPP();
        };
        // The success callback only logs; isAdult and rewardInfo are not used.
        LGAbsRealName.GlobalRealNameSuccessCallback = (isAdult, rewardInfo) =>
        {
            //当用户实名认证信息授权成功时回调该方法
            //isAdult 当前用户是否是成年人
            //rewardInfo 第二次认证成功时 授权领到的奖励信息
            Debug.Log("绑定实名认证成功的回调");
        };
        LGAbsRealName.GlobalRealNameFailCallback = (i, s) =>
        {
            //用户实名认证信息授权失败或取消的回调
            Debug.Log("绑定实名认证失败的回调");
            CloseAPP();
        };
    }
    /// <summary>
    /// 退出App
    /// </summary>
    public static void CloseAPP()
    {
        Debug.Log("退出游戏");
        // Application.Quit does nothing in the Unity editor.
        Application.Quit();
    }
    /// <summary>
    /// 判断有没有网络
    /// </summary>
    /// <returns></returns>
    public bool IsHaveNet()
    {
        /*
        NetworkReachability.NotReachable   没有网络的时候

        NetworkReachability.ReachableViaCarrierDataNetwork  使用手机自带网络进行上网，也就是流量

        NetworkReachability.ReachableViaLocalAreaNetwork  使用wifi或者手机的局域网络
        */
        if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            Debug.Log("当前使用的是：移动网络！");
            return true;
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            Debug.Log("当前使用的是：WiFi！");
            return true;
        }
        // Only carrier data and local network count as online, so NotReachable ends here; this
        // checks the connection type, not that a server answers.
        Debug.Log("当前没有联网，请您先联网后再进行操作！");
        return false;
    }




    // Update is called once per frame
    void Update()
    {

    }
    private void OnDestroy()
    {
        // The loader is nulled after recycling so this component cannot reuse it.
        loader.Recycle2Cache();
        loader = null;
        CodeHelper.OnDestroy();
    }
}
