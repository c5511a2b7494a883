/// <summary>
/// 语音; each value, as a number, names the clip resources://music/N.
/// </summary>
public enum VoiceEnum
{
}
