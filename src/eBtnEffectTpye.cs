/// <summary>
/// 按钮效果: None restores the image, Gray greys it (CodeHelper.SetShader).
/// </summary>
public enum eBtnEffectTpye
{
    None,
    Gray,
}
