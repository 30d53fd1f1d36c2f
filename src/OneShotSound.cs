/*
 * Plays the clip at a given index of _clips once on one AudioSource; an out-of-range index throws.
 */
using System.Collections.Generic;
using UnityEngine;

public class OneShotSound : MonoBehaviour
{
    [SerializeField]
    private AudioSource _source;
    [SerializeField]
    private List<AudioClip> _clips = new List<AudioClip>();

    public void PlaySoundOfIndex(int index)
    {
        _source.PlayOneShot(_clips[index]);
    }
}
