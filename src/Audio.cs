/*
 * A clip loaded by AudioManager with its volume and its priority (a Define.SFXPriority value).
 */
using UnityEngine;

public class Audio
{
    public AudioClip clip;
    public float volume;
    public int priority;
}
