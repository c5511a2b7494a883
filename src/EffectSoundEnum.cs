/// <summary>
/// 音效; each value, as a number, names the clip resources://music/N. None plays nothing.
/// </summary>
public enum EffectSoundEnum
{
    None = 0,
    openUI = 2,
    button = 3,
}
