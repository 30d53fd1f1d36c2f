/*
 * Holds one obstacle look as serialized data: a Spine skeleton asset, a position offset and a
 * rotation, exposed read-only.
 */
using UnityEngine;
using Spine.Unity;

[System.Serializable]
public class ObstacleSpineAnimator
{
    [SerializeField]
    private SkeletonDataAsset   _skeletonData    = null;
    [SerializeField]
    private Vector3             _positionShift   = Vector3.zero;
    [SerializeField]
    private float               _rotation        = 0f;

    public SkeletonDataAsset Skeleton { get { return _skeletonData;} }

    public Vector3 Shift { get { return _positionShift; } }

    public float Rotation { get { return _rotation; } }
}
