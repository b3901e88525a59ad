/*
 * Game audio runs through one persistent singleton: the background music track plus one-shot
 * effect clips assigned in the Inspector. Update syncs the music's mute state with
 * GameManager.key_music and GameManager.isMSGamePlay every frame. Each Sound* method checks
 * GameManager.key_sound and plays its clip only when the value is 1. Playback goes through the
 * PlaySound coroutine, which gives each effect its own temporary GameObject and AudioSource.
 * Because of that, overlapping effects never cut each other off, and each temporary object removes
 * itself after its clip's length.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class AudioController : MonoBehaviour
{
    private AudioSource fxSound;

    /// <summary>
    /// Set by the first instance to wake; other scripts call AudioController.Instance.Sound*()
    /// directly, so one must exist before they play sounds.
    /// </summary>
    public static AudioController Instance { get; private set; }

    public AudioClip BAtk1;
    public AudioClip BAtk2;
    public AudioClip BAtk3;
    
    public AudioClip BShowSkill;
    public AudioClip BSkill1;
    public AudioClip BSkill2;
    public AudioClip BSkill3;
    public AudioClip BSkill4;
    
    public AudioClip BJump1;
    public AudioClip BJump2;

    public AudioClip BHurt;

    public AudioClip GAtk1;
    public AudioClip GAtk2;
    
    public AudioClip GShowSkill;
    public AudioClip GSkill1;
    public AudioClip GSkill2;
    public AudioClip GSkill3;
    public AudioClip GSkill4;

    public AudioClip GJump1;
    public AudioClip GJump2;

    public AudioClip GHurt;

    public AudioClip EnemyHurtB;
    public AudioClip EnemyHurtG;
    public AudioClip EnemyDie;
    public AudioClip Boss1Die;
    public AudioClip Boss2Die;
    public AudioClip Boss3Die;
    public AudioClip Boss4Die;
    public AudioClip Boss5Die;
    public AudioClip Trap2;
    public AudioClip Trap3;
    public AudioClip Trap4;
    public AudioClip Trap5;
    public AudioClip lvUP;
    public AudioClip Coin;
    public AudioClip buttonAll;
    public AudioClip Win;
    public AudioClip Lose;

    public AudioClip TakeItem;

    public AudioSource BGmusic;

    private void Awake()
    {
        // A second copy, for example from reloading the scene that holds this object, is
        // destroyed. The return keeps it from overwriting Instance or restarting the music.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }

        Instance = this;

        DontDestroyOnLoad(gameObject);

        // The mute state is set before Play so the music does not sound for a frame when key_music
        // is 0; Update keeps it in sync afterwards.
        if (GameManager.key_music == 0)
            BGmusic.mute = true;
        else
            BGmusic.mute = false;

        BGmusic.Play();
    }

    void Update()
    {
        // Muting wins whenever music is off or isMSGamePlay is set. Unmuting needs key_music to be
        // exactly 1, so any other value (say 2) with isMSGamePlay false leaves the current mute
        // state unchanged.
        if (GameManager.key_music == 0 || GameManager.isMSGamePlay)
        {
            BGmusic.mute = true;
        }
        else if (GameManager.key_music == 1 && !GameManager.isMSGamePlay)
        {
            BGmusic.mute = false;
        }
    }

    #region BOY

    /// <summary>
    /// Each effect method below follows one pattern: return silently unless key_sound is 1, then
    /// play its own clip through PlaySound. Adding a sound means a new AudioClip field plus a
    /// method in this form.
    /// </summary>
    public void SoundBoyAtk1()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(BAtk1));
        }
    }

    public void SoundBoyAtk2()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(BAtk2));
        }
    }

    public void SoundBoyAtk3()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(BAtk3));
        }
    }

    public void SoundBoyShowSkill()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(BShowSkill));
        }
    }

    public void SoundBoySkill1()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(BSkill1));
        }
    }

    public void SoundBoySkill2()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(BSkill2));
        }
    }

    public void SoundBoySkill3()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(BSkill3));
        }
    }

    public void SoundBoySkill4()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(BSkill4));
        }
    }

    public void SoundBoyJump1()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(BJump1));
        }
    }

    public void SoundBoyJump2()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(BJump2));
        }
    }

    public void SoundBoyHurt()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(BHurt));
        }
    }

    #endregion
    
    #region GIRL

    /// <summary>
    /// Girl character sounds mirror the boy set, except that there is no third attack clip.
    /// </summary>
    public void SoundGirlAtk1()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(GAtk1));
        }
    }

    public void SoundGirlAtk2()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(GAtk2));
        }
    }
    public void SoundGirlShowSkill()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(GShowSkill));
        }
    }

    public void SoundGirlSkill1()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(GSkill1));
        }
    }

    public void SoundGirlSkill2()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(GSkill2));
        }
    }

    public void SoundGirlSkill3()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(GSkill3));
        }
    }

    public void SoundGirlSkill4()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(GSkill4));
        }
    }

    public void SoundGirlJump1()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(GJump1));
        }
    }

    public void SoundGirlJump2()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(GJump2));
        }
    }

    public void SoundGirlHurt()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(GHurt));
        }
    }

    #endregion

    #region ENEMY
    /// <summary>
    /// Enemy and boss sounds; there are separate hurt clips for hits from the boy and from the
    /// girl, and one death clip per boss from 1 to 5.
    /// </summary>
    public void SoundEnemyHurtB()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(EnemyHurtB));
        }
    }

    public void SoundEnemyHurtG()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(EnemyHurtG));
        }
    }

    public void SoundEnemyDie()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(EnemyDie));
        }
    }

    public void SoundBoss1Die()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(Boss1Die));
        }
    }

    public void SoundBoss2Die()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(Boss2Die));
        }
    }

    public void SoundBoss3Die()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(Boss3Die));
        }
    }

    public void SoundBoss4Die()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(Boss4Die));
        }
    }

    public void SoundBoss5Die()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(Boss5Die));
        }
    }

    #endregion

    public void SoundWin()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(Win));
        }
    }

    public void SoundLose()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(Lose));
        }
    }

    public void SoundLevelUp()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(lvUP));
        }
    }

    public void SoundCoin()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(Coin));
        }
    }

    public void SoundTakeItem()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(TakeItem));
        }
    }

    /// <summary>
    /// Selling reuses the TakeItem clip, so a new sell clip needs a new field and a change here.
    /// </summary>
    public void SoundSell()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(TakeItem));
        }
    }

    public void SoundButtonAll()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(buttonAll));
        }
    }

    public void SoundTrap2()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(Trap2));
        }
    }

    public void SoundTrap3()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(Trap3));
        }
    }

    public void SoundTrap4()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(Trap4));
        }
    }

    public void SoundTrap5()
    {
        if (GameManager.key_sound == 1) {
            StartCoroutine(PlaySound(Trap5));
        }
    }

    /// <summary>
    /// Each call builds a throwaway GameObject named after the clip, plays the clip once on a fresh
    /// AudioSource, and destroys the object after the clip's duration. The coroutine runs on this
    /// component, so it stops if the controller is destroyed.
    /// </summary>
    IEnumerator PlaySound(AudioClip clip) {
     GameObject go = new GameObject("Audio: " + clip.name );
     go.AddComponent<AudioSource>().clip = clip;
     go.GetComponent<AudioSource>().PlayOneShot(clip);
     // WaitForSeconds counts scaled time, so while Time.timeScale is 0 (as during WaitForAd) the
     // temporary object stays alive until time resumes.
     yield return new WaitForSeconds(clip.length); 
     Destroy(go);
     }
 }
