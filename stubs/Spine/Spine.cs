// Stand-in for the Spine runtime (Spine, Spine.Unity). Not Spine: a plain replacement with the
// members the game's scripts call. A SkeletonAnimation holds clip data that the host gives it (each
// clip's length and its events at times with their string value) and bone positions; its
// AnimationState plays one clip a track, advances by deltaTime × TimeScale each frame, and fires
// the events whose time has passed (again on each loop). An unknown clip name throws.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Spine
{
    /// <summary>Clip data from the host, shared by the Spine and DragonBones stand-ins.</summary>
    internal class Clip
    {
        public float length;
        public int playTimes;
        public (float time, string value)[] events;

        /// <summary>
        /// Fires the events passed when play moves from time to time + delta and returns the new
        /// time. At the clip's end it starts again while plays (0 = forever) allows, else it stays
        /// finished (past its length). Stops when fire says the clip is no longer the one playing.
        /// </summary>
        public float Advance(float time, float delta, ref int plays, Func<string, bool> fire)
        {
            float to = time + delta;
            while (true)
            {
                bool end = to >= length;
                float until = Math.Min(to, length);
                foreach (var e in events)
                    if (e.time >= time && (e.time < until || (end && e.time <= until)) && !fire(e.value)) return to;
                if (!end) return to;
                if (plays == 1 || length <= 0) return length + 1e-3f;
                if (plays > 1) plays--;
                time = 0;
                to -= length;
            }
        }
    }

    public class Event
    {
        public string String { get; }
        internal Event(string value) { String = value; }
    }

    public class TrackEntry
    {
        public float MixDuration;
        internal Clip clip;
        internal int plays;
        internal float time;
    }

    public class AnimationState
    {
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);
        public event TrackEntryEventDelegate Event;
        public float TimeScale = 1;
        readonly Dictionary<string, Clip> clips;
        readonly SortedDictionary<int, TrackEntry> tracks = new SortedDictionary<int, TrackEntry>();

        internal AnimationState(Dictionary<string, Clip> clips) { this.clips = clips; }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (!clips.TryGetValue(animationName, out var clip)) throw new ArgumentException("Animation not found: " + animationName);
            return tracks[trackIndex] = new TrackEntry { clip = clip, plays = loop ? 0 : 1 };
        }

        internal void Update(float delta)
        {
            foreach (int index in tracks.Keys.ToList())
            {
                var entry = tracks[index];
                if (entry.time > entry.clip.length) continue;
                entry.time = entry.clip.Advance(entry.time, delta * TimeScale, ref entry.plays, value =>
                {
                    Event?.Invoke(entry, new Event(value));
                    return tracks[index] == entry;
                });
            }
        }
    }

    public class Bone
    {
        public float WorldX, WorldY;
    }

    public class Skeleton
    {
        readonly Dictionary<string, Vector2> bones;
        internal Color color = Color.white;

        internal Skeleton(Dictionary<string, Vector2> bones) { this.bones = bones; }

        public void SetColor(Color color) => this.color = color;

        /// <summary>The bone's position in skeleton space, or null when there is none of that name.</summary>
        public Bone FindBone(string boneName) => bones.TryGetValue(boneName, out var at) ? new Bone { WorldX = at.x, WorldY = at.y } : null;
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        Dictionary<string, Clip> clips = new Dictionary<string, Clip>();
        Dictionary<string, Vector2> bones = new Dictionary<string, Vector2>();
        [NonSerialized] AnimationState state;
        [NonSerialized] Skeleton skeletonInstance;

        public AnimationState AnimationState => state ??= new AnimationState(clips);
        public Skeleton Skeleton => skeletonInstance ??= new Skeleton(bones);
        public Skeleton skeleton => Skeleton;

        /// <summary>Host-facing (not Spine): a clip of the skeleton data, with its events at times.</summary>
        public SkeletonAnimation AddClip(string name, float length, params (float time, string value)[] events)
        {
            clips[name] = new Clip { length = length, events = events };
            return this;
        }

        /// <summary>Host-facing (not Spine): a bone's position in skeleton space.</summary>
        public SkeletonAnimation AddBone(string name, float x, float y)
        {
            bones[name] = new Vector2(x, y);
            return this;
        }

        void Update() => AnimationState.Update(Time.deltaTime);
    }
}
