/*
 * Plays the background music in one object that survives scene loads; the Instance getter creates
 * it on first use. Two looping AudioSources take turns: CrossFadeBGM starts the new track on the
 * idle source and fades it in while the old one fades out, over the given seconds of unscaled time,
 * and PlayBGM switches at once. Both follow masterVolume. Clips are loaded by name from
 * Resources/Sound/BGM once and kept. PauseBGM pauses the track that is playing and UnPauseBGM
 * resumes it, returning false when nothing was paused; a track asked for while paused waits, so
 * music switched off stays silent until UnPauseBGM.
 */
using System.Collections.Generic;
using UnityEngine;

public class BGMManager : MonoBehaviour
{
    private static BGMManager sInstance;

    public static BGMManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                new GameObject("@BGMManager").AddComponent<BGMManager>();
            }
            return sInstance;
        }
    }

    public float masterVolume = 1f;

    private AudioSource[] sources = new AudioSource[2];
    /// <summary>
    /// Index of the source holding the newest track; the other one is fading out or silent.
    /// </summary>
    private int current = 0;
    private float fadeTime = 0;
    private float fadeDuration = 0;
    private bool isPaused = false;
    /// <summary>
    /// Set when a track was asked for while paused: UnPauseBGM then starts it from the beginning.
    /// </summary>
    private bool playOnUnPause = false;
    private Dictionary<string, AudioClip> clipMap = new Dictionary<string, AudioClip>();

    void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
            DontDestroyOnLoad(gameObject);
            for (int i = 0; i < sources.Length; i++)
            {
                sources[i] = gameObject.AddComponent<AudioSource>();
                sources[i].playOnAwake = false;
                sources[i].loop = true;
            }
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        float ratio = 1f;
        if (fadeDuration > 0)
        {
            fadeTime += Time.unscaledDeltaTime;
            ratio = Mathf.Clamp01(fadeTime / fadeDuration);
            if (ratio >= 1f)
                EndFade();
        }
        sources[current].volume = masterVolume * ratio;
        sources[1 - current].volume = masterVolume * (1f - ratio);
    }

    AudioClip GetClip(string name)
    {
        if (!clipMap.ContainsKey(name))
        {
            clipMap.Add(name, Resources.Load<AudioClip>("Sound/BGM/" + name));
        }
        return clipMap[name];
    }

    void EndFade()
    {
        fadeDuration = 0;
        sources[1 - current].Stop();
    }

    void StartTrack(AudioClip clip)
    {
        AudioSource source = sources[current];
        source.clip = clip;
        if (isPaused)
        {
            source.Stop();
            playOnUnPause = true;
        }
        else
        {
            source.Play();
        }
    }

    public void PlayBGM(string name)
    {
        AudioClip clip = GetClip(name);
        if (clip == null)
            return;

        EndFade();
        sources[current].volume = masterVolume;
        StartTrack(clip);
    }

    public void CrossFadeBGM(string name, float duration)
    {
        AudioClip clip = GetClip(name);
        // Asking again for the track already on keeps it playing.
        if (clip == null || clip == sources[current].clip)
            return;

        // While paused nothing is heard, so the new track simply replaces the paused one.
        if (isPaused)
        {
            PlayBGM(name);
            return;
        }

        EndFade();
        current = 1 - current;
        fadeTime = 0;
        fadeDuration = duration;
        sources[current].volume = 0;
        StartTrack(clip);
    }

    public void PauseBGM()
    {
        if (isPaused || !sources[current].isPlaying)
            return;

        EndFade();
        sources[current].Pause();
        isPaused = true;
    }

    public bool UnPauseBGM()
    {
        if (!isPaused)
            return false;

        isPaused = false;
        if (playOnUnPause)
        {
            sources[current].Play();
        }
        else
        {
            sources[current].UnPause();
        }
        playOnUnPause = false;
        return true;
    }
}
