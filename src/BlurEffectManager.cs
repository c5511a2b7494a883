using System;
using QFramework;
using UnityEngine;

/// <summary>
/// 高斯模糊截屏: grabs the screen at the end of the frame, blurs it and hands the texture on.
/// </summary>
public class BlurEffectManager : Singleton<BlurEffectManager>
{
    private ResLoader resLoader = ResLoader.Allocate();

    private BlurEffectManager() { }

    /// <summary>
    /// The texture comes from RenderTexture.GetTemporary; whoever receives it releases it.
    /// </summary>
    public void EnableBlurScreenshot(BlurData settings, Action<RenderTexture> onDone)
    {
        if (settings == null)
        {
            settings = new BlurData { blur_size = 3f, blur_iteration = 2, blur_down_sample = 2, blur_spread = 0.6f };
        }
        Camera.CameraCallback grab = null;
        grab = cam =>
        {
            Camera.onPostRender -= grab;
            onDone(Blur(settings));
        };
        Camera.onPostRender += grab;
    }

    private RenderTexture Blur(BlurData settings)
    {
        int w = Screen.width >> settings.blur_down_sample;
        int h = Screen.height >> settings.blur_down_sample;
        Material mat = resLoader.LoadSync<Material>("resources://shaders/GaussianBlur");
        RenderTexture rt = RenderTexture.GetTemporary(w, h);
        ScreenCapture.CaptureScreenshotIntoRenderTexture(rt);
        // 每次迭代: 竖向一遍, 横向一遍
        for (int i = 0; i < settings.blur_iteration; i++)
        {
            mat.SetFloat("_BlurSize", settings.blur_size + i * settings.blur_spread);
            RenderTexture tmp = RenderTexture.GetTemporary(w, h);
            Graphics.Blit(rt, tmp, mat, 0);
            RenderTexture.ReleaseTemporary(rt);
            rt = RenderTexture.GetTemporary(w, h);
            Graphics.Blit(tmp, rt, mat, 1);
            RenderTexture.ReleaseTemporary(tmp);
        }
        return rt;
    }

    public override void Dispose()
    {
        mInstance = null;
        resLoader.Recycle2Cache();
        resLoader = null;
    }
}
