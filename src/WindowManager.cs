/*
 * Opens UI panels through QFramework's UIKit or UIManager. For panels marked with
 * NeedGaussianBlur, it also puts a blurred screenshot behind them. The OpenUI overloads play the
 * open sound, open the panel, then run GaussianBlur. That step hides the panel until
 * BlurEffectManager delivers a render texture for its blur_bg RawImage. The delivered texture is
 * kept in blur_bg_rt and released with ReleaseTemporary when the next blurred panel opens or on
 * Dispose.
 */
using DG.Tweening;
using QFramework;
using Star.Venus;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 窗口管理
/// </summary>
public class WindowManager : Singleton<WindowManager>
{
    GameObject bg_obj;
    RawImage bg_raw;
    RenderTexture blur_bg_rt;
    private ResLoader resLoader = ResLoader.Allocate ();

    private WindowManager () {
    }

    public override void Dispose ()
    {
		// Only the temporary render texture is released; bg_obj and bg_raw are merely dropped, not
		// destroyed.
		if (this.blur_bg_rt != null)
		{
			RenderTexture.ReleaseTemporary(this.blur_bg_rt);
            this.blur_bg_rt = null;
        }

		if (this.bg_obj)
		{
            this.bg_obj = null;
        }

		if (this.bg_raw)
		{
            this.bg_raw = null;
        }
        mInstance = null;

        resLoader.Recycle2Cache();
        resLoader = null;
    }

	public void InitMainUI ()
	{
        WindowManager.Instance.OpenUI<Main>();
        MusicManager.Instance.PlayMusic(BGSoundEnum.OtherUISound);
    }

    /// <summary>
    /// 打开面板
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="uiData"></param>
    /// <param name="panelOpenType">面板打开类型</param>
    /// <param name="level"> 窗口分层层级自带层级关系</param>
    /// <param name="assetBundleName">AB包名</param>
    /// <param name="prefabName">预制体名称</param>
    public T OpenPanel<T>(IUIData uiData, PanelOpenType panelOpenType = PanelOpenType.Single, UILevel level = UILevel.Common, string assetBundleName = null, string prefabName = null) where T : UIPanel
    {
        // The search keys come from a pool and go back with Recycle2Cache as soon as OpenUI
        // returns, so they must not be kept. Unlike the OpenUI overloads, this path plays no sound
        // and applies no blur.
        var searchKeys = PanelSearchKeys.Allocate();
        searchKeys.OpenType = panelOpenType;
        searchKeys.Level = level;
        searchKeys.PanelType = typeof(T);
        searchKeys.AssetBundleName = assetBundleName;
        searchKeys.GameObjName = prefabName;
        searchKeys.UIData = uiData;
        // The as-cast yields null when the opened panel is not a T.
        var retPanel = UIManager.Instance.OpenUI(searchKeys) as T;
        searchKeys.Recycle2Cache();
        return retPanel;
    }

    /// <summary>
    /// 通过UIKit打开窗口
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="canvasLevel">窗口分层层级必须自带层级关系</param>
    /// <param name="uiData"></param>
    /// <param name="assetBundleName">AB包名</param>
    /// <param name="prefabName">预制体名称</param>
    public T OpenUI<T>(UILevel canvasLevel = UILevel.Common, IUIData uiData = null, string assetBundleName = null, string prefabName = null) where T : UIPanel
    {
        MusicManager.Instance.PlaySound(EffectSoundEnum.openUI);
        T panel = UIKit.OpenPanel<T>(canvasLevel, uiData, assetBundleName, prefabName);
		GaussianBlur<T>(panel);
		return panel;
    }

    /// <summary>
    /// 通过UIKit打开窗口
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="uiData"></param>
    /// <param name="panelOpenType"></param>
    /// <param name="assetBundleName">AB包名</param>
    /// <param name="prefabName">预制体名称</param>
    public T OpenUI<T>(IUIData uiData, PanelOpenType panelOpenType = PanelOpenType.Single, string assetBundleName = null, string prefabName = null) where T : UIPanel
    {
        MusicManager.Instance.PlaySound(EffectSoundEnum.openUI);
        T panel = UIKit.OpenPanel<T>(uiData, panelOpenType, assetBundleName, prefabName);
		GaussianBlur<T>(panel);
		return panel;
    }

    private void GaussianBlur<T>(T ui) where T : UIPanel
    {
		// Only panels with NeedGaussianBlur and a blur_bg child are affected. They stay hidden
		// until the blurred screenshot arrives and are shown together with it.
		if (ui.gameObject.transform.GetComponent<NeedGaussianBlur>())
		{
			// The texture kept for an earlier blurred panel is released before the new screenshot
			// is requested.
			if (this.blur_bg_rt != null)
			{
				RenderTexture.ReleaseTemporary(this.blur_bg_rt);
				this.blur_bg_rt = null;
			}

			var bgTransform = ui.transform.Find("blur_bg");
			this.bg_obj = bgTransform ? bgTransform.gameObject : null;
			// Without a blur_bg child, the panel stays visible and unblurred, and bg_obj is left
			// null.
			if (!this.bg_obj) return;
			ui.gameObject.SetActive(false);
			this.bg_obj.SetActive(true);
			this.bg_raw = this.bg_obj.GetComponent<RawImage>();
			// The background starts fully transparent and becomes opaque only once the screenshot
			// texture is assigned.
			this.bg_raw.color = new Color(1,1,1,0);
			BlurEffectManager.Instance.EnableBlurScreenshot(null, rt =>
			{
				// This uses Unity's overloaded null check, so a panel destroyed before the
				// screenshot arrives counts as null. The texture is then released instead of
				// stored.
				if (ui != null)
				{
					this.blur_bg_rt = rt;
					this.bg_raw.texture = this.blur_bg_rt;
					ui.gameObject.SetActive(true);
					this.bg_raw.color = new Color(1,1,1,1);
				}
				else
				{
					RenderTexture.ReleaseTemporary(rt);
				}
			});
		}
    }
}
