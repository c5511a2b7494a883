// Stand-in for the DragonBones skeletal animation runtime (a renderer): UnityArmatureComponent plays
// named clips of 1 s each (divided by timeScale) and sends "complete" after the asked number of plays
// (n <= 0 loops); slots keep the display index set on them. Nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DragonBones
{
    public class EventObject
    {
        public const string COMPLETE = "complete";
        public string type;
    }

    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public class Slot
    {
        public int displayIndex { get; set; }
    }

    public class Armature
    {
        readonly Dictionary<string, Slot> slots = new Dictionary<string, Slot>();
        /// <summary>Slots are made on first use.</summary>
        public Slot GetSlot(string name) => slots.TryGetValue(name, out var s) ? s : slots[name] = new Slot();
    }

    public class Animation
    {
        public float timeScale = 1;
        internal string clip;
        internal int playTimes;
        internal float played;
        internal bool playing;

        public void Play(string animationName = null, int playTimes = -1)
        {
            clip = animationName;
            this.playTimes = playTimes;
            played = 0;
            playing = true;
        }
    }

    public class UnityArmatureComponent : MonoBehaviour, IShows
    {
        readonly List<(string type, ListenerDelegate<EventObject> listener)> listeners = new List<(string, ListenerDelegate<EventObject>)>();
        public Armature armature { get; } = new Armature();
        public Animation animation { get; } = new Animation();

        /// <summary>A listener already added for the type is not added twice.</summary>
        public void AddEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            if (!listeners.Contains((type, listener))) listeners.Add((type, listener));
        }

        public void RemoveEventListener(string type, ListenerDelegate<EventObject> listener) => listeners.Remove((type, listener));

        void Update()
        {
            var a = animation;
            if (!a.playing || a.playTimes <= 0) return;
            a.played += Time.deltaTime * a.timeScale;
            if (a.played < a.playTimes - 1e-4f) return;
            a.playing = false;
            var e = new EventObject { type = EventObject.COMPLETE };
            foreach (var (type, listener) in listeners.Where(l => l.type == EventObject.COMPLETE).ToList())
                listener(type, e);
        }

        string IShows.Shows() => animation.clip == null ? null : "clip=" + animation.clip + (animation.playing ? "" : " (ended)");
    }
}
