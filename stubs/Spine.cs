// Stand-in for the Spine runtime and spine-unity: animation tracks with entries queued after the
// current one, advanced by SkeletonAnimation's Update at its time scale. No skeleton is drawn.
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string name;
        public float duration;
        public float Duration => duration;
    }

    public class ExposedList<T>
    {
        public T[] Items = new T[0];
        public int Count;
    }

    public class TrackEntry
    {
        public Animation animation;
        internal float time, delay;
        internal TrackEntry next;
    }

    public class AnimationState
    {
        public ExposedList<TrackEntry> Tracks = new ExposedList<TrackEntry>();
        public float TimeScale = 1;

        /// <summary>
        /// The loop flag is ignored, and an entry's time runs on past its duration, whereas Spine
        /// repeats a looping entry and holds the last frame of one that does not loop.
        /// </summary>
        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (Tracks.Count <= trackIndex)
            {
                System.Array.Resize(ref Tracks.Items, trackIndex + 1);
                Tracks.Count = trackIndex + 1;
            }
            return Tracks.Items[trackIndex] = new TrackEntry { animation = animation };
        }

        // Queued after the last entry of the track: a delay of 0 or less counts from that entry's end.
        public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
        {
            if (Tracks.Count <= trackIndex || Tracks.Items[trackIndex] == null) return SetAnimation(trackIndex, animation, loop);
            TrackEntry last = Tracks.Items[trackIndex];
            while (last.next != null) last = last.next;
            return last.next = new TrackEntry { animation = animation, delay = delay > 0 ? delay : last.animation.duration + delay };
        }

        internal void Update(float delta)
        {
            for (int i = 0; i < Tracks.Count; i++)
            {
                TrackEntry entry = Tracks.Items[i];
                if (entry == null) continue;
                entry.time += delta * TimeScale;
                if (entry.next != null && entry.time >= entry.next.delay)
                {
                    entry.next.time = entry.time - entry.next.delay;
                    Tracks.Items[i] = entry.next;
                }
            }
        }
    }
}

namespace Spine.Unity
{
    public class AnimationReferenceAsset : ScriptableObject
    {
        public Animation Animation;
        public static implicit operator Animation(AnimationReferenceAsset asset) => asset.Animation;
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState AnimationState { get; private set; } = new AnimationState();
        public float timeScale = 1;
        public string initialSkinName;

        public void Initialize(bool overwrite)
        {
            if (overwrite) AnimationState = new AnimationState();
        }

        void Update() => AnimationState.Update(Time.deltaTime * timeScale);
    }
}
