// A plain stand-in for the Spine runtime (Spine, Spine.Unity): an AnimationState that keeps the animation of each track and
// completes a non-looping animation after a fixed length, driven by the engine's frames through SkeletonGraphic. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spine
{
    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    /// <summary>An animation of the skeleton; the stand-in has no skeleton data, so every animation lasts Animation.DefaultDuration.</summary>
    public class Animation
    {
        public const float DefaultDuration = 1f;
        public Animation(string name, float duration) { Name = name; Duration = duration; }
        public string Name { get; private set; }
        public float Duration { get; private set; }
    }

    public class TrackEntry
    {
        public int TrackIndex { get; internal set; }
        public Animation Animation { get; internal set; }
        public bool Loop { get; set; }
        public float Delay { get; set; }
        public float TimeScale { get; set; } = 1f;
        public float TrackTime { get; set; }
        public float AnimationEnd { get { return Animation.Duration; } }
        public bool IsComplete { get { return TrackTime >= AnimationEnd; } }
        public TrackEntry Next { get; internal set; }
        public event TrackEntryDelegate Start, Complete, End;
        internal bool started;
        internal int completions;

        internal void OnStart() { Start?.Invoke(this); }
        internal void OnComplete() { Complete?.Invoke(this); }
        internal void OnEnd() { End?.Invoke(this); }
        public override string ToString() { return Animation == null ? "<none>" : Animation.Name; }
    }

    public class AnimationState
    {
        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        public float TimeScale { get; set; } = 1f;
        public event TrackEntryDelegate Start, Complete, End;

        public TrackEntry GetCurrent(int trackIndex) { return trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null; }

        /// <summary>Replaces the track's animation now (the old one, and anything queued after it, ends).</summary>
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            if (string.IsNullOrEmpty(animationName)) throw new ArgumentException("animationName cannot be null or empty.");
            ClearTrack(trackIndex);
            TrackEntry e = NewEntry(trackIndex, animationName, loop);
            tracks[trackIndex] = e;
            Begin(e);
            return e;
        }

        /// <summary>Queues an animation after the track's last one; delay &lt;= 0 counts from the end of the previous one.</summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            TrackEntry last = GetCurrent(trackIndex);
            if (last == null)
            {
                ClearTrack(trackIndex);
                TrackEntry first = NewEntry(trackIndex, animationName, loop);
                first.Delay = Math.Max(delay, 0);
                first.TrackTime = -first.Delay;
                tracks[trackIndex] = first;
                Begin(first);
                return first;
            }
            while (last.Next != null) last = last.Next;
            TrackEntry e = NewEntry(trackIndex, animationName, loop);
            e.Delay = delay <= 0 ? Math.Max(last.AnimationEnd + delay, 0) : delay;
            last.Next = e;
            return e;
        }

        public void ClearTrack(int trackIndex)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            TrackEntry e = tracks[trackIndex];
            tracks[trackIndex] = null;
            if (e == null) return;
            e.OnEnd();
            End?.Invoke(e);
        }

        public void ClearTracks() { for (int i = 0; i < tracks.Count; i++) ClearTrack(i); }

        /// <summary>Advances every track by delta seconds: raises Complete at each end of an animation, then moves on to a queued one.</summary>
        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry e = tracks[i];
                if (e == null) continue;
                float d = delta * TimeScale * e.TimeScale;
                e.TrackTime += d;
                if (!e.started && e.TrackTime >= 0) Begin(e);
                if (!e.started) continue;
                int completions = e.Loop ? (int)(e.TrackTime / e.AnimationEnd) : (e.IsComplete ? 1 : 0);
                while (e.completions < completions)
                {
                    e.completions++;
                    e.OnComplete();
                    Complete?.Invoke(e);
                }
                TrackEntry next = e.Next;
                if (next != null && tracks[i] == e && e.TrackTime >= next.Delay)
                {
                    float over = e.TrackTime - next.Delay;
                    e.Next = null;
                    ClearTrack(i);
                    tracks[i] = next;
                    next.TrackTime = over;
                    Begin(next);
                }
            }
        }

        TrackEntry NewEntry(int trackIndex, string animationName, bool loop)
        {
            return new TrackEntry { TrackIndex = trackIndex, Animation = new Animation(animationName, Animation.DefaultDuration), Loop = loop };
        }

        void Begin(TrackEntry e)
        {
            if (e.TrackTime < 0) return;
            e.started = true;
            e.OnStart();
            Start?.Invoke(e);
        }
    }
}

namespace Spine.Unity
{
    /// <summary>The exported skeleton: a blank placeholder.</summary>
    public class SkeletonDataAsset : ScriptableObject { }

    /// <summary>A skeleton shown on a UI canvas. Its AnimationState runs with the frames while the component is active.</summary>
    public class SkeletonGraphic : MaskableGraphic
    {
        public SkeletonDataAsset skeletonDataAsset;
        public string startingAnimation = "";
        public bool startingLoop;
        public float timeScale = 1f;
        public bool freeze;
        [NonSerialized] Spine.AnimationState state;

        public Spine.AnimationState AnimationState { get { return state; } }
        public bool IsValid { get { return state != null; } }

        protected virtual void Awake() { Initialize(false); }

        /// <summary>Makes the AnimationState (a new one with overwrite) and starts startingAnimation on track 0.</summary>
        public void Initialize(bool overwrite)
        {
            if (state != null && !overwrite) return;
            state = new Spine.AnimationState();
            if (!string.IsNullOrEmpty(startingAnimation)) state.SetAnimation(0, startingAnimation, startingLoop);
        }

        public void Clear() { state = null; }

        protected virtual void Update()
        {
            if (!freeze && state != null) state.Update(Time.deltaTime * timeScale);
        }
    }
}
