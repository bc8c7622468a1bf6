// Stand-in for the Spine runtime (Spine.AnimationState, TrackEntry, Animation) and its Unity
// component Spine.Unity.SkeletonAnimation. There is no skeleton data and nothing is drawn: each
// animation is a name that lasts Animation.DefaultDuration, and the state keeps each track's
// current animation, its time, its loops and its queue. Written from the game's calls; it is not
// Spine's code.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Animation
    {
        /// <summary>How long every animation lasts, in seconds (there is no skeleton data to say otherwise).</summary>
        public static float DefaultDuration = 1f;

        public string Name { get; private set; }
        public float Duration { get; private set; }
        public Animation(string name, float duration) { Name = name; Duration = duration; }
    }

    public class TrackEntry
    {
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        /// <summary>Seconds to wait: after the previous entry's end (or after being queued on an empty track).</summary>
        public float Delay { get; set; }
        public float TrackTime { get; set; }

        internal float wait;       // time left before a current entry starts moving
        internal float switchAt;   // for a queued entry: the predecessor's TrackTime at which it takes over
    }

    public class AnimationState
    {
        readonly List<TrackEntry> current = new List<TrackEntry>();
        readonly List<List<TrackEntry>> queues = new List<List<TrackEntry>>();

        void Ensure(int track)
        {
            while (current.Count <= track) { current.Add(null); queues.Add(new List<TrackEntry>()); }
        }

        static TrackEntry NewEntry(string animationName, bool loop, float delay)
        {
            return new TrackEntry { Animation = new Animation(animationName, Animation.DefaultDuration), Loop = loop, Delay = delay };
        }

        /// <summary>Plays the animation on the track now, dropping what was playing and queued there.</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Ensure(trackIndex);
            TrackEntry e = NewEntry(animationName, loop, 0f);
            current[trackIndex] = e;
            queues[trackIndex].Clear();
            return e;
        }

        /// <summary>Queues the animation after the track's last one: it starts when that one (not
        /// looping) has played through plus the delay, or when a looping one reaches the delay (with
        /// no delay: its next loop end). On an empty track it starts after the delay alone.</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            Ensure(trackIndex);
            TrackEntry e = NewEntry(animationName, loop, delay);
            List<TrackEntry> queue = queues[trackIndex];
            if (current[trackIndex] == null)
            {
                e.wait = Math.Max(0f, delay);
                current[trackIndex] = e;
            }
            else
            {
                if (queue.Count == 0) Schedule(current[trackIndex], e);
                queue.Add(e);
            }
            return e;
        }

        static void Schedule(TrackEntry before, TrackEntry next)
        {
            float d = before.Animation.Duration;
            if (!before.Loop) next.switchAt = Math.Max(0f, d + next.Delay);
            else if (next.Delay > 0f) next.switchAt = Math.Max(before.TrackTime, next.Delay);
            else next.switchAt = d * ((float)Math.Floor(before.TrackTime / d) + 1f);
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex >= 0 && trackIndex < current.Count ? current[trackIndex] : null;
        }

        /// <summary>Moves every track on by delta seconds, starting queued entries when their time comes.</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < current.Count; i++)
            {
                float left = delta;
                while (current[i] != null && left > 0f)
                {
                    TrackEntry e = current[i];
                    if (e.wait > 0f)
                    {
                        float w = Math.Min(e.wait, left);
                        e.wait -= w;
                        left -= w;
                        if (e.wait > 0f) break;
                        if (left <= 0f) break;
                    }
                    List<TrackEntry> queue = queues[i];
                    if (queue.Count == 0) { e.TrackTime += left; break; }
                    TrackEntry next = queue[0];
                    float step = Math.Min(left, Math.Max(0f, next.switchAt - e.TrackTime));
                    e.TrackTime += step;
                    left -= step;
                    if (e.TrackTime < next.switchAt) break;
                    queue.RemoveAt(0);
                    current[i] = next;
                    if (queue.Count > 0) Schedule(next, queue[0]);
                }
            }
        }
    }
}

namespace Spine.Unity
{
    using UnityEngine;

    public class SkeletonAnimation : MonoBehaviour
    {
        public bool loop;
        Spine.AnimationState mState;

        public Spine.AnimationState state
        {
            get
            {
                if (mState == null) mState = new Spine.AnimationState();
                return mState;
            }
        }

        /// <summary>The name of track 0's current animation (null when none).</summary>
        public string AnimationName
        {
            get
            {
                Spine.TrackEntry e = state.GetCurrent(0);
                return e == null ? null : e.Animation.Name;
            }
        }

        void Update() { state.Update(Time.deltaTime); }
    }
}
