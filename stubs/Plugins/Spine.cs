// Stand-in for the Spine runtimes (Esoteric Software; spine-csharp "Spine" and spine-unity "Spine.Unity", pre-3.5
// AnimationState API): the state plays the animation it is given, fires Start, and Complete after each pass. The
// skeleton art is missing, so skeleton data is blank and a pass lasts a fixed time; events are raised by the host.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Spine
{
    public class Event
    {
        readonly string name;

        public Event(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class TrackEntry
    {
        internal readonly string animationName;
        public bool Loop;
        public float Time;
        public float EndTime;

        internal TrackEntry(string animationName, bool loop, float endTime)
        {
            this.animationName = animationName;
            Loop = loop;
            EndTime = endTime;
        }

        public override string ToString()
        {
            return animationName;
        }
    }

    public class AnimationState
    {
        // Length of one pass of any animation: the skeleton data is blank.
        public const float BlankDuration = 0.5f;
        const float Epsilon = 1e-4f;

        public delegate void StartEndDelegate(AnimationState state, int trackIndex);
        public delegate void EventDelegate(AnimationState state, int trackIndex, Spine.Event e);
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

        public event StartEndDelegate Start;
        public event EventDelegate Event;
        public event CompleteDelegate Complete;

        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public TrackEntry GetCurrent(int trackIndex)
        {
            return trackIndex < tracks.Count ? tracks[trackIndex] : null;
        }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            TrackEntry entry = new TrackEntry(animationName, loop, BlankDuration);
            tracks[trackIndex] = entry;
            if (Start != null) Start(this, trackIndex);
            return entry;
        }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry entry = tracks[i];
                if (entry == null) continue;
                float last = entry.Time;
                entry.Time += delta;
                if (entry.Loop)
                {
                    int passes = Passes(entry, entry.Time);
                    for (int n = Passes(entry, last) + 1; n <= passes && tracks[i] == entry; n++)
                        if (Complete != null) Complete(this, i, n);
                }
                else if (Passes(entry, last) == 0 && Passes(entry, entry.Time) > 0)
                {
                    if (Complete != null) Complete(this, i, 1);
                }
            }
        }

        // HOST: whether a pass of track 0 ends within the next delta, the frame on which a touch lands only by rare chance.
        public bool EndsWithin(float delta)
        {
            TrackEntry e = GetCurrent(0);
            if (e == null) return false;
            int done = Passes(e, e.Time);
            return Passes(e, e.Time + delta) > done && (e.Loop || done == 0);
        }

        // Passes of the entry finished by time t.
        static int Passes(TrackEntry e, float t)
        {
            return (int)((t + Epsilon) / e.EndTime);
        }

        // HOST: fires the event the animation's art would raise.
        public void RaiseEvent(string name)
        {
            int track = tracks.FindIndex(t => t != null);
            if (Event != null) Event(this, track < 0 ? 0 : track, new Spine.Event(name));
        }

        public override string ToString()
        {
            List<string> names = new List<string>();
            foreach (TrackEntry t in tracks)
                if (t != null) names.Add(t.ToString());
            return names.Count == 0 ? "<none>" : string.Join(", ", names);
        }
    }

    public class SkeletonData
    {
        public string name;
    }

    public class Skeleton
    {
        public readonly SkeletonData data;
        public bool flipX;
        public float r = 1f, g = 1f, b = 1f;

        public Skeleton(SkeletonData data)
        {
            this.data = data;
        }

        // Blank skeleton data has no bones or slots to reset.
        public void SetToSetupPose()
        {
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : UnityEngine.Object
    {
        SkeletonData skeletonData;

        public SkeletonData GetSkeletonData(bool quiet)
        {
            if (skeletonData == null) skeletonData = new SkeletonData { name = name };
            return skeletonData;
        }

        public void Reset()
        {
            skeletonData = null;
        }
    }

    public class SkeletonRenderer : MonoBehaviour
    {
        // Per-instance runtime objects, kept outside the component so Instantiate's copy gets its own.
        protected class Runtime
        {
            public Skeleton skeleton;
            public Spine.AnimationState state;
        }

        static readonly ConditionalWeakTable<SkeletonRenderer, Runtime> runtimes = new ConditionalWeakTable<SkeletonRenderer, Runtime>();

        public SkeletonDataAsset skeletonDataAsset;

        protected Runtime Current
        {
            get
            {
                Runtime rt;
                if (!runtimes.TryGetValue(this, out rt))
                {
                    Initialize(false);
                    runtimes.TryGetValue(this, out rt);
                }
                return rt;
            }
        }

        protected bool Valid
        {
            get { Runtime rt; return runtimes.TryGetValue(this, out rt); }
        }

        public Skeleton skeleton
        {
            get { return Current.skeleton; }
        }

        public virtual void Awake()
        {
            Initialize(false);
        }

        public virtual void Initialize(bool overwrite)
        {
            if (!overwrite && Valid) return;
            SkeletonData data = skeletonDataAsset != null ? skeletonDataAsset.GetSkeletonData(false) : null;
            runtimes.AddOrUpdate(this, new Runtime { skeleton = new Skeleton(data) });
        }
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        // Scene setup: the animation started on Initialize (as set in the Inspector).
        public string _animationName;
        public bool loop;
        public float timeScale = 1f;

        public Spine.AnimationState state
        {
            get { return Current.state; }
        }

        public string AnimationName
        {
            get
            {
                TrackEntry entry = state.GetCurrent(0);
                return entry == null ? null : entry.ToString();
            }
        }

        public override void Initialize(bool overwrite)
        {
            if (!overwrite && Valid) return;
            base.Initialize(true);
            Spine.AnimationState s = new Spine.AnimationState();
            Current.state = s;
            if (!string.IsNullOrEmpty(_animationName)) s.SetAnimation(0, _animationName, loop);
        }

        void Update()
        {
            state.Update(Time.deltaTime * timeScale);
        }
    }

    public class SkeletonGhost : MonoBehaviour
    {
    }
}
