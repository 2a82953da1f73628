/*
 * Keeps one AudioManager alive across scene loads and sends all game sound through three child
 * AudioSources: two for one-shot effects and one looping music source. Clips are loaded from
 * Resources by name into two dictionaries. Effects are loaded up front by LoadSound during Awake,
 * and music (or an unlisted effect) is loaded the first time a Play method meets an unknown name.
 * Each effect picks its source from the priority stored with its clip, while music always replaces
 * the single bgmSource clip. The sfxOff and bgmOff flags gate playback, and BGMStop/BGMStart and
 * SFXStop/SFXStart are the calls that flip them.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using PelrorelUtil;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// When true, PlaySFX returns at once, so effects are dropped rather than queued.
    /// </summary>
    public bool sfxOff = false;
    /// <summary>
    /// When true, PlayBGM still assigns the clip and volume but skips Play, so BGMStart can later
    /// start the last requested track; pause, unpause and stop calls are ignored while it is set.
    /// </summary>
    public bool bgmOff = false;

    /// <summary>
    /// Set only in Awake by the first instance; any later instance destroys itself.
    /// </summary>
    private static AudioManager sInstance;

    public AudioSource sfxSource;
    public AudioSource sfxSource2;
    public AudioSource bgmSource;

    /// <summary>
    /// Keyed by the file name under Resources/Sound/SFX; each entry holds clip, volume and
    /// priority.
    /// </summary>
    private Dictionary<string, Audio> sfxMap;
    private Dictionary<string, Audio> bgmMap;

    public static AudioManager Instance
    {
        // Builds the manager object with its three named child sources before adding the
        // component, because AddComponent runs Awake at once, which sets sInstance and finds those
        // children by name instead of creating new ones.
        get
        {
            if (sInstance == null)
            {
                GameObject audioObj = new GameObject("_AudioMananger");
                GameObject sfxObj = new GameObject("_SFXSource");
                GameObject sfxObj2 = new GameObject("_SFXSource2");
                GameObject bgmObj = new GameObject("_BGMSource");
                sfxObj.transform.SetParent(audioObj.transform);
                sfxObj2.transform.SetParent(audioObj.transform);
                bgmObj.transform.SetParent(audioObj.transform);

                AudioSource sfx = sfxObj.AddComponent<AudioSource>();
                AudioSource sfx2 = sfxObj2.AddComponent<AudioSource>();
                AudioSource bgm = bgmObj.AddComponent<AudioSource>();
                sfx.playOnAwake = false;
                sfx2.playOnAwake = false;
                bgm.playOnAwake = false;
                bgm.loop = true;

                audioObj.AddComponent<AudioManager>();
            }

            return sInstance;
        }
    }

    void Awake()
    {
        if (sInstance == null)
        {
            sInstance = this;
            // Keeps the manager, its sources and every loaded clip across scene changes.
            DontDestroyOnLoad(gameObject);

            // Children are found by exact name, so a manager built by Instance or placed in a
            // scene reuses its sources; any missing one is created below.
            Transform sfxTransform = transform.Find("_SFXSource");
            Transform sfxTransform2 = transform.Find("_SFXSource2");
            Transform bgmTransform = transform.Find("_BGMSource");

            if (sfxTransform == null)
            {
                GameObject sfxObj = new GameObject("_SFXSource");
                sfxObj.transform.SetParent(transform);
                sfxSource = sfxObj.AddComponent<AudioSource>();
                sfxSource.playOnAwake = false;
            }
            else
            {
                sfxSource = sfxTransform.GetComponent<AudioSource>();
                sfxSource.playOnAwake = false;
            }

            if (sfxTransform2 == null)
            {
                GameObject sfxObj = new GameObject("_SFXSource2");
                sfxObj.transform.SetParent(transform);
                sfxSource2 = sfxObj.AddComponent<AudioSource>();
                sfxSource2.playOnAwake = false;
            }
            else
            {
                sfxSource2 = sfxTransform2.GetComponent<AudioSource>();
                sfxSource2.playOnAwake = false;
            }

            if (bgmTransform == null)
            {
                GameObject bgmObj = new GameObject("_BGMSource");
                bgmObj.transform.SetParent(transform);
                bgmSource = bgmObj.AddComponent<AudioSource>();
                bgmSource.playOnAwake = false;
                bgmSource.loop = true;
            }
            else
            {
                bgmSource = bgmTransform.GetComponent<AudioSource>();
                bgmSource.playOnAwake = false;
                bgmSource.loop = true;
            }

            // In Unity 0 is the most important and 256 the least, so music is the last voice to be
            // cut, high-priority effects come next, and normal effects sit at the default 128.
            sfxSource2.priority = 128;
            sfxSource.priority = 10;
            bgmSource.priority = 0;

            sfxMap = new Dictionary<string, Audio>();
            bgmMap = new Dictionary<string, Audio>();

            LoadSound();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Returns true only when it newly loads and stores a clip; it returns false both for a name
    /// already stored and for a missing clip, so a repeat call never changes the stored volume.
    /// </summary>
    public bool ReadyBGM(string name, float volume = 1.0f)
    {
        if (!bgmMap.ContainsKey(name))
        {
            AudioClip clip = Resources.Load<AudioClip>("Sound/BGM/" + name);
            if (clip != null)
            {
                Audio ad = new Audio();
                ad.clip = clip;
                ad.volume = volume;

                bgmMap.Add(name, ad);

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Same rules as ReadyBGM, loading from Sound/SFX and also storing the priority used by
    /// PlaySFX.
    /// </summary>
    public bool ReadySFX(string name, float volume = 1.0f, int priority = Define.SFXPriority.NORMAL)
    {
        if (!sfxMap.ContainsKey(name))
        {
            AudioClip clip = Resources.Load<AudioClip>("Sound/SFX/" + name);
            if (clip != null)
            {
                Audio ad = new Audio();
                ad.clip = clip;
                ad.volume = volume;
                ad.priority = priority;


                sfxMap.Add(name, ad);

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// An unknown name is loaded on demand; if nothing loads, the current track is left as it was.
    /// Volume is the one stored when the clip was first readied.
    /// </summary>
    public void PlayBGM(string name)
    {

        if (!bgmMap.ContainsKey(name))
        {
            if (ReadyBGM(name))
            {
                bgmSource.clip = bgmMap[name].clip;
                bgmSource.volume = bgmMap[name].volume;
                // The clip is assigned even while music is off, so BGMStart plays this track.
                if (bgmOff == true) return;
                bgmSource.Play();
            }
        }
        else
        {
            bgmSource.clip = bgmMap[name].clip;
            bgmSource.volume = bgmMap[name].volume;
            if (bgmOff == true) return;
            bgmSource.Play();
        }
    }
    /// <summary>
    /// Same flow as PlayBGM(name), but the given volume is set on bgmSource only; the stored volume
    /// is unchanged, and a clip loaded here is stored with volume 1.
    /// </summary>
    public void PlayBGM(string name, float volume)
    {
        if (!bgmMap.ContainsKey(name))
        {
            if (ReadyBGM(name))
            {
                bgmSource.clip = bgmMap[name].clip;
                bgmSource.volume = volume;
                if (bgmOff == true) return;
                bgmSource.Play();
            }
        }
        else
        {
            bgmSource.clip = bgmMap[name].clip;
            bgmSource.volume = volume;
            if (bgmOff == true) return;
            bgmSource.Play();
        }
    }
    /// <summary>
    /// Routes by stored priority: HIGH plays on sfxSource, NORMAL on sfxSource2, and any other
    /// value matches no case and plays nothing. PlayOneShot lets several effects overlap on one
    /// source.
    /// </summary>
    public void PlaySFX(string name)
    {
        if (sfxOff == true) return;

        if (!sfxMap.ContainsKey(name))
        {
            // A name loaded here on first use gets volume 1 and NORMAL priority.
            if (ReadySFX(name))
            {
                int priority = sfxMap[name].priority;
                switch (priority)
                {
                    case Define.SFXPriority.HIGH:
                        sfxSource.PlayOneShot(sfxMap[name].clip, sfxMap[name].volume);
                        break;
                    case Define.SFXPriority.NORMAL:
                        sfxSource2.PlayOneShot(sfxMap[name].clip, sfxMap[name].volume);
                        break;
                }
            }
        }
        else
        {
            int priority = sfxMap[name].priority;
            switch (priority)
            {
                case Define.SFXPriority.HIGH:
                    sfxSource.PlayOneShot(sfxMap[name].clip, sfxMap[name].volume);
                    break;
                case Define.SFXPriority.NORMAL:
                    sfxSource2.PlayOneShot(sfxMap[name].clip, sfxMap[name].volume);
                    break;
            }
        }
    }

    public void PauseBGM()
    {
        if (bgmOff == true) return;

        if (bgmSource.isPlaying == true)
        {
            bgmSource.Pause();
        }
    }

    public void UnPauseBGM()
    {
        if (bgmOff == true) return;

        if (bgmSource.isPlaying == false)
        {
            bgmSource.UnPause();
        }
    }

    /// <summary>
    /// Stops only when the stored clip for name is the one on bgmSource, so stopping a track that
    /// has already been replaced leaves the new track playing.
    /// </summary>
    public void StopBGM(string name)
    {
        if (bgmOff == true) return;

        if (bgmMap.ContainsKey(name))
        {
            if (bgmSource.clip == bgmMap[name].clip)
            {
                if (bgmSource.isPlaying == true)
                {
                    bgmSource.Stop();
                }
            }
        }
    }

    public void StopBGM()
    {
        if (bgmOff == true) return;

        if (bgmSource.isPlaying == true)
        {
            bgmSource.Stop();
        }
    }

    /// <summary>
    /// Stops music now and sets bgmOff; the clip stays assigned for BGMStart.
    /// </summary>
    public void BGMStop()
    {
        bgmSource.Stop();
        bgmOff = true;
    }
    /// <summary>
    /// Stops both effect sources and sets sfxOff so later PlaySFX calls return early.
    /// </summary>
    public void SFXStop()
    {
        sfxSource.Stop();
        sfxSource2.Stop();
        sfxOff = true;
    }

    /// <summary>
    /// Play starts the assigned clip from its beginning, then bgmOff is cleared; if no clip was
    /// ever assigned, only the flag changes.
    /// </summary>
    public void BGMStart()
    {
        if (bgmSource.clip != null)
            bgmSource.Play();
        bgmOff = false;
    }
    public void SFXStart() => sfxOff = false;

    #region SoundLoad
    /// <summary>
    /// Preloads the known effects with their per-clip volume and priority; player_lightning is the
    /// only one routed to the high-priority source. A name with no clip is skipped, since ReadySFX
    /// just returns false.
    /// </summary>
    private void LoadSound()
    {
        ReadySFX("building_down", 0.5f, Define.SFXPriority.NORMAL);
        ReadySFX("fireworks_bomb1", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("fireworks_bomb2", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("fireworks_bomb3", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("fireworks_bomb4", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("fireworks_ready", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("forest_mushroom_hit", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("player_critical3", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("magic_bomb", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("player_hit", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("player_jump", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("player_land", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("player_lightning", 1f, Define.SFXPriority.HIGH);
        ReadySFX("player_move", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("player_shield", 0.5f, Define.SFXPriority.NORMAL);
        ReadySFX("player_skill_active", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("player_skill_left", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("player_skill_thunder", 0.7f, Define.SFXPriority.NORMAL);
        ReadySFX("player_skill_thunder_bomb", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("player_weapon1", 0.3f, Define.SFXPriority.NORMAL);
        ReadySFX("player_weapon2", 0.3f, Define.SFXPriority.NORMAL);
        ReadySFX("poison_explosion", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("slime_break", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("slime_hit1", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("slime_hit2", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("slime_hit3", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("stage_iron_hit", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("tiger", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("wood_break1", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("wood_hit1", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("ui_box_itemout01", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("ui_box_itemout02", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("ui_card_select", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("ui_click", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("ui_equip", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("ui_equipment_upgrade", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("ui_gamestart", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("ui_inapp_buy", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("ui_money_increase", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("ui_payment_cost", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("ui_menu_move", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("ui_popup_close", 1f, Define.SFXPriority.NORMAL);
        ReadySFX("ui_slot_change", 1f, Define.SFXPriority.NORMAL);
    }
    #endregion

    /// <summary>
    /// Going through Instance creates the manager if none exists yet.
    /// </summary>
    public static void PlayButtonClick() => Instance.PlaySFX("ui_click");
}
