/*
 * Serializable bundle of a Spine skeleton asset with the position offset and scale that go with
 * it, all set in the Inspector and exposed read-only.
 */
using UnityEngine;
using Spine.Unity;

[System.Serializable]
public class PlayerInfo
{
    [SerializeField]
    private SkeletonDataAsset   _skeletonData    = null;
    [SerializeField]
    private Vector3             _positionShift   = Vector3.zero;
    [SerializeField]
    private Vector3             _scale           = Vector3.one;

    public SkeletonDataAsset Skeleton { get { return _skeletonData;} }

    public Vector3 Shift { get { return _positionShift; } }

    public Vector3 Scale { get { return _scale; } }
}
