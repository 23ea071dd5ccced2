// Stand-in for the Spine runtime (a renderer): keeps the current animation of each track and raises Complete when an animation's length of game time has passed (every loop for looped ones).
using System;
using System.Collections.Generic;
using Spine.Unity;

namespace Spine
{
    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

        readonly SkeletonDataAsset data;
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        /// <summary>
        /// This stub builds the state from the data asset, whereas Spine's AnimationState takes an
        /// AnimationStateData.
        /// </summary>
        public AnimationState(SkeletonDataAsset data)
        {
            this.data = data;
        }

        public float TimeScale { get; set; } = 1f;

        public event TrackEntryDelegate Complete;

        // The stand-in's data keys no events: RaiseEvent raises one when the host or a test asks.
        public event TrackEntryEventDelegate Event;

        public void RaiseEvent(int trackIndex, string eventName) => Event?.Invoke(GetCurrent(trackIndex), new Event(new EventData(eventName)));

        public TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out TrackEntry entry) ? entry : null;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = NewEntry(trackIndex, animationName, loop);
            tracks[trackIndex] = entry;
            return entry;
        }

        // Queues after the last entry of the track; a delay of 0 or less counts from the end of that entry's (current) loop.
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                TrackEntry first = SetAnimation(trackIndex, animationName, loop);
                first.delay = delay;
                return first;
            }
            while (last.next != null)
            {
                last = last.next;
            }
            TrackEntry entry = NewEntry(trackIndex, animationName, loop);
            float length = last.animation.duration;
            if (delay <= 0f)
            {
                delay += last.Loop && length > 0f ? length * (1 + (int)(last.TrackTime / length)) : Math.Max(length, last.TrackTime);
            }
            entry.delay = delay;
            last.next = entry;
            return entry;
        }

        public void Update(float delta)
        {
            // Only this state-wide scale applies here, whereas Spine also scales each track entry
            // by its own TimeScale.
            delta *= TimeScale;
            foreach (int index in new List<int>(tracks.Keys))
            {
                TrackEntry entry = tracks[index];
                float dt = delta;
                if (entry.delay > 0f)
                {
                    entry.delay -= dt;
                    if (entry.delay > 0f)
                    {
                        continue;
                    }
                    dt = -entry.delay;
                    entry.delay = 0f;
                }
                float before = entry.TrackTime;
                entry.TrackTime += dt;
                float length = entry.animation.duration;
                bool complete = entry.Loop
                    ? length <= 0f || (int)(entry.TrackTime / length) > (int)(before / length)
                    : !entry.completed && entry.TrackTime >= length;
                if (complete)
                {
                    entry.completed = true;
                    Complete?.Invoke(entry);
                }
                TrackEntry next = entry.next;
                if (next != null && GetCurrent(index) == entry && entry.TrackTime >= next.delay)
                {
                    next.TrackTime = entry.TrackTime - next.delay;
                    next.delay = 0f;
                    // The queued entry takes over at once here, whereas Spine mixes from the old
                    // animation over the mix duration set in AnimationStateData, which is 0 by
                    // default.
                    tracks[index] = next;
                }
            }
        }

        TrackEntry NewEntry(int trackIndex, string animationName, bool loop)
        {
            Animation animation = SkeletonDataAsset.FindAnimation(data, animationName);
            if (animation == null)
            {
                throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            }
            return new TrackEntry(trackIndex, animation, loop);
        }
    }
}
