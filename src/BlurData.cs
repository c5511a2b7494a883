/// <summary>
/// Plain holder for four blur settings; every field starts at zero.
/// </summary>
public class BlurData
{
    public float blur_size;
    public int blur_iteration;
    public int blur_down_sample;
    public float blur_spread;
}
