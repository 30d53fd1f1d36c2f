/*
 * Each time the object is enabled, picks a random obstacle setup and applies its skeleton, offset
 * and rotation to a Spine UI graphic, then loops its animation.
 */
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

public class ObstacleSpineRandom : MonoBehaviour
{
    [SerializeField] private SkeletonGraphic _skeletonScript;
    [SerializeField] private List<ObstacleSpineAnimator> _obstacleTypes = new List<ObstacleSpineAnimator>();

    private void OnEnable()
    {
        var animator = GetRandomAnimator();
        _skeletonScript.skeletonDataAsset = animator.Skeleton;
        _skeletonScript.rectTransform.localPosition = animator.Shift;
        _skeletonScript.rectTransform.rotation = Quaternion.Euler(0, 0,animator.Rotation);

        // Reinitializing after swapping the asset rebuilds the skeleton, so AnimationState belongs
        // to the new asset before the animation is set.
        _skeletonScript.Initialize(true);
        _skeletonScript.AnimationState.SetAnimation(0, "animation", true);
    }

    private ObstacleSpineAnimator GetRandomAnimator()
    {
        // Integer Random.Range excludes the upper bound, so any index from 0 to Count - 1 can be
        // picked.
        return _obstacleTypes[Random.Range(0, _obstacleTypes.Count)];
    }
}
