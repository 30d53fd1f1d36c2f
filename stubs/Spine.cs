// Stand-in for the Spine runtime: a SkeletonGraphic keeps the skeleton asset it is given and the
// animation set on its tracks; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public string AnimationName { get; internal set; }

        public bool Loop { get; internal set; }
    }

    public class AnimationState
    {
        private readonly Dictionary<int, TrackEntry> _tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return _tracks[trackIndex] = new TrackEntry { AnimationName = animationName, Loop = loop };
        }

        public TrackEntry GetCurrent(int trackIndex)
        {
            TrackEntry entry;
            return _tracks.TryGetValue(trackIndex, out entry) ? entry : null;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonDataAsset : Object
    {
    }

    public class SkeletonGraphic : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;

        public AnimationState AnimationState { get; private set; }

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        /// <summary>Starts the skeleton anew from its asset, with no animation set.</summary>
        public void Initialize(bool overwrite)
        {
            AnimationState = new AnimationState();
        }
    }
}
