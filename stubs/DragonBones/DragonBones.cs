// Stand-in for the DragonBones runtime. Not DragonBones: a plain replacement with the members the
// game's scripts call. An UnityArmatureComponent holds clip data from the host (length, play times,
// frame events); animation.FadeIn plays a clip (play times -1 = the clip's own, 0 = forever), it
// advances by deltaTime × timeScale each frame, and each frame event passed is sent to the
// "frameEvent" listeners with its name.
using System;
using System.Collections.Generic;
using Spine;
using UnityEngine;

namespace DragonBones
{
    public enum AnimationFadeOutMode { SameLayerAndGroup }

    public delegate void ListenerDelegate<T>(string type, T eventObject);

    public class EventObject
    {
        public string name;
    }

    public class Animation
    {
        public float timeScale = 1;
        readonly Dictionary<string, Clip> clips;
        readonly Action<string> frameEvent;
        Clip playing;
        int timesLeft, started;
        float time;

        internal Animation(Dictionary<string, Clip> clips, Action<string> frameEvent) { this.clips = clips; this.frameEvent = frameEvent; }

        public void FadeIn(string animationName, float fadeInTime = -1, int playTimes = -1, int layer = 0, string group = null,
            AnimationFadeOutMode fadeOutMode = AnimationFadeOutMode.SameLayerAndGroup)
        {
            if (!clips.TryGetValue(animationName, out playing)) { Debug.LogError("Non-existent animation: " + animationName); return; }
            timesLeft = playTimes < 0 ? playing.playTimes : playTimes;
            time = 0;
            started++;
        }

        internal void Update(float delta)
        {
            if (playing == null || time > playing.length) return;
            int current = started;
            float next = playing.Advance(time, delta * timeScale, ref timesLeft, name =>
            {
                frameEvent(name);
                return started == current;
            });
            if (started == current) time = next;
        }
    }

    public class UnityArmatureComponent : MonoBehaviour
    {
        Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        [NonSerialized] Animation player;
        [NonSerialized] List<ListenerDelegate<EventObject>> listeners = new List<ListenerDelegate<EventObject>>();

        public Animation animation => player ??= new Animation(clips, name =>
        {
            foreach (var listener in listeners.ToArray()) listener("frameEvent", new EventObject { name = name });
        });

        public void AddEventListener(string type, ListenerDelegate<EventObject> listener)
        {
            if (type == "frameEvent") listeners.Add(listener);
        }

        /// <summary>Host-facing (not DragonBones): a clip of the armature data, played playTimes times (0 = forever), with its frame events.</summary>
        public UnityArmatureComponent AddClip(string name, float length, int playTimes, params (float time, string value)[] events)
        {
            clips[name] = new Clip { length = length, playTimes = playTimes, events = events };
            return this;
        }

        void Update() => animation.Update(Time.deltaTime);
    }
}
