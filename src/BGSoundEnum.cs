/// <summary>
/// 背景音乐; each value, as a number, names the clip resources://music/N.
/// </summary>
public enum BGSoundEnum
{
    OtherUISound = 1,
}
