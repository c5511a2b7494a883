using QFramework;
using System;

/// <summary>
/// 声音管理
/// </summary>
public class MusicManager : Singleton<MusicManager>
{
    private MusicManager() { }
    private static string res = "resources://music/";

    public void PlayMusic(BGSoundEnum _soundEnum, bool loop = true, Action onBeganCallback = null, Action onEndCallback = null, bool allowMusicOff = true, float volume = -1f)
    {
        AudioKit.PlayMusic(res + (short)_soundEnum, loop, onBeganCallback, onEndCallback, allowMusicOff, volume);
    }
    public void PlayMusic(short _soundEnum)
    {
        // Uses the same settings as the enum overload's defaults: looping, no callbacks,
        // allowMusicOff true and volume -1.
        AudioKit.PlayMusic(res + _soundEnum, true, null, null, true, -1f);
    }
    public void StopMusic()
    {
        AudioKit.StopMusic();
    }

    public void PlaySound(EffectSoundEnum _soundEnum, bool effloop = false, Action<AudioPlayer> callBack = null, int customEventId = -1)
    {
        // None is the only value skipped here; the short overload has no such check and plays any
        // number it is given.
        if (_soundEnum == EffectSoundEnum.None)
        {
            return;
        }
        AudioKit.PlaySound(res + (short)_soundEnum, effloop, callBack, customEventId);
    }
    public void PlaySound(short _soundEnum, bool effloop = false, Action<AudioPlayer> callBack = null, int customEventId = -1)
    {
        AudioKit.PlaySound(res + _soundEnum, effloop, callBack, customEventId);
    }
    public void StopAllEffectSound()
    {
        AudioKit.StopAllSound();
    }

    //语音播放
    public void PlayVoice(VoiceEnum voiceEnum, bool loop = false, Action onBeganCallback = null, Action onEndedCallback = null)
    {
        AudioKit.PlayVoice(res + (short)voiceEnum, loop, onBeganCallback, onEndedCallback);
    }
    public void StopAllVoice()
    {
        AudioKit.StopVoice();
    }

    public override void Dispose()
    {
        mInstance = null;
    }
}
