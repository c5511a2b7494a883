// A small working replacement for QFramework's AudioKit: three switches as observable values; music,
// sounds and voices load their clip through ResLoader and play on a stand-in audio source that logs
// what it plays (nothing is heard), unless their switch is off. Music switched off stays silent until
// it is switched on.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QFramework
{
    public class BindableProperty<T>
    {
        T value;
        Action<T> changed;
        public BindableProperty(T value) { this.value = value; }
        public T Value
        {
            get => value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                this.value = value;
                changed?.Invoke(value);
            }
        }
        public void Register(Action<T> onValueChanged) => changed += onValueChanged;
    }

    public class AudioKitSettings
    {
        public BindableProperty<bool> IsSoundOn = new BindableProperty<bool>(true);
        public BindableProperty<bool> IsMusicOn = new BindableProperty<bool>(true);
        public BindableProperty<bool> IsVoiceOn = new BindableProperty<bool>(true);
    }

    /// <summary>The stand-in audio source: it logs what it plays.</summary>
    public class AudioPlayer
    {
        readonly string kind;
        internal AudioPlayer(string kind) { this.kind = kind; }
        internal AudioClip clip;
        internal bool playing;

        internal void Play(AudioClip c)
        {
            clip = c;
            playing = c != null;
            if (playing) Debug.Log("[audio] " + kind + " " + c.name);
        }

        internal void Stop() => playing = false;
    }

    public static class AudioKit
    {
        public static readonly AudioKitSettings Settings = new AudioKitSettings();
        internal static readonly AudioPlayer Music = new AudioPlayer("music"), Voice = new AudioPlayer("voice");
        internal static readonly List<AudioPlayer> Sounds = new List<AudioPlayer>();
        static readonly ResLoader loader = ResLoader.Allocate();
        static AudioClip musicClip;

        static AudioKit()
        {
            Settings.IsMusicOn.Register(on => { if (!on) Music.Stop(); else if (musicClip != null) Music.Play(musicClip); });
        }

        public static void PlayMusic(string musicName, bool loop = true, Action onBeganCallback = null, Action onEndCallback = null, bool allowMusicOff = true, float volume = -1f)
        {
            musicClip = loader.LoadSync<AudioClip>(musicName);
            if (Settings.IsMusicOn.Value || !allowMusicOff) Music.Play(musicClip);
        }

        public static void StopMusic()
        {
            musicClip = null;
            Music.Stop();
        }

        public static void PlaySound(string soundName, bool loop = false, Action<AudioPlayer> callBack = null, int customEventId = -1)
        {
            if (!Settings.IsSoundOn.Value) return;
            var player = new AudioPlayer("sound");
            player.Play(loader.LoadSync<AudioClip>(soundName));
            Sounds.Add(player);
            callBack?.Invoke(player);
        }

        public static void StopAllSound()
        {
            foreach (var s in Sounds) s.Stop();
            Sounds.Clear();
        }

        public static void PlayVoice(string voiceName, bool loop = false, Action onBeganCallback = null, Action onEndedCallback = null)
        {
            if (Settings.IsVoiceOn.Value) Voice.Play(loader.LoadSync<AudioClip>(voiceName));
        }

        public static void StopVoice() => Voice.Stop();
    }
}
