/*
 * Gives the rest of the game one static place to start and stop its named sound effects and music
 * loops. Init looks up each scene object by name and caches its AudioSource in a private static
 * field. The named Play and Stop methods then call straight through to those cached sources, so
 * Init must run after the scene loads and before any of them. Two Stop methods also start the
 * roll-up ending, chaining one sound into the next. Play and Stop by name skip the cache and
 * search the scene on each call.
 */
using UnityEngine;

public static class AudioManager
{
    /// <summary>
    /// Every field starts null and stays null until Init assigns it, so calling a wrapper first
    /// throws NullReferenceException. Some field and object names differ and are paired only in
    /// Init, e.g. sndShockWaveExpand reads Audio_PlanetWeaponExpand and sndFreeSpinActivated reads
    /// Audio_FSActivated.
    /// </summary>
    private static AudioSource sndReelSpin = null, 
        sndReelStop = null, 
        sndRollUpIntro = null, 
        sndRollUpEnd = null, 
        sndBonusWindUp = null, 
        sndBonusBackGround = null, 
        sndFSAnticipation1 = null,
        sndFSAnticipation2 = null,
        sndFSBonusWon = null,
        sndFSMoveup = null,
        sndFSMoveDown = null,
        sndFSAquiringTargets = null,
        sndFSFreeMusic = null, 
        sndFSWildFound = null,
        sndSpinClick = null,
        sndAlertonly = null,
        sndBonusBlast = null,
        sndShieldReady = null,
        sndCoinin = null, 
        sndShockWaveExpand = null, 
        sndT1 = null,
        sndMajestic = null,
        sndWonAce = null,
        sndWonveteran = null,
        sndWonRookie = null,
        sndGoodgame = null, 
        sndhitShip = null, 
        sndFreeSpinActivated = null, 
        sndPickemBackGround = null, 
        sndBonusRackUp = null, 
        sndAlienAttackAnticipation = null,
        sndWarmhole = null, 
        snd5FinalWarning = null, 
        sndBigWin = null, 
        sndFiveofAKind = null, 
        sndTotalBox = null,
        sndGrowShot1 = null,
        sndGrowShot2 = null;

    /// <summary>
    /// GameObject.Find only finds active objects and returns null otherwise. The following
    /// GetComponent call then throws, aborting Init partway and leaving every later field null.
    /// Calling Init again simply re-reads each reference.
    /// </summary>
    public static void Init()
    {
        sndReelSpin = GameObject.Find("Audio_BG_ReelSpin").GetComponent<AudioSource>();
        sndReelStop = GameObject.Find("Audio_ReelStop").GetComponent<AudioSource>();
        sndRollUpIntro = GameObject.Find("Audio_Credits_RollUp_Intro").GetComponent<AudioSource>();
        sndRollUpEnd = GameObject.Find("Audio_Credits_RollUp_End").GetComponent<AudioSource>();
        sndBonusWindUp = GameObject.Find("Audio_BonusWindUp").GetComponent<AudioSource>();
        sndBonusBackGround = GameObject.Find("Audio_BonusBackGround").GetComponent<AudioSource>();
        sndFSAnticipation1 = GameObject.Find("Audio_FSAnticipation1").GetComponent<AudioSource>();
        sndFSAnticipation2 = GameObject.Find("Audio_FSAnticipation2").GetComponent<AudioSource>();
        sndFSBonusWon = GameObject.Find("Audio_FSBonusWon").GetComponent<AudioSource>();
        sndFSMoveup = GameObject.Find("Audio_FSMoveUp").GetComponent<AudioSource>();
        sndFSMoveDown = GameObject.Find("Audio_FSMoveDown").GetComponent<AudioSource>();
        sndFSAquiringTargets = GameObject.Find("Audio_FSAquiringTargets").GetComponent<AudioSource>();
        sndFSFreeMusic = GameObject.Find("Audio_FSFreeMusic").GetComponent<AudioSource>();
        sndFSWildFound = GameObject.Find("Audio_FSWildFound").GetComponent<AudioSource>();
        sndSpinClick = GameObject.Find("Audio_SpinClick").GetComponent<AudioSource>();
        sndAlertonly = GameObject.Find("Audio_AlertOnly").GetComponent<AudioSource>();
        sndBonusBlast = GameObject.Find("Audio_BonusBlast").GetComponent<AudioSource>();
        sndShieldReady = GameObject.Find("Audio_ShieldReady").GetComponent<AudioSource>();
        sndCoinin = GameObject.Find("Audio_Coinin").GetComponent<AudioSource>();
        sndShockWaveExpand = GameObject.Find("Audio_PlanetWeaponExpand").GetComponent<AudioSource>();
        sndT1 = GameObject.Find("Audio_T1").GetComponent<AudioSource>();
        sndMajestic = GameObject.Find("Audio_Majestic").GetComponent<AudioSource>();
        sndWonRookie = GameObject.Find("Audio_Rookie").GetComponent<AudioSource>();
        sndWonAce = GameObject.Find("Audio_Ace").GetComponent<AudioSource>();
        sndWonveteran = GameObject.Find("Audio_Veteran").GetComponent<AudioSource>();
        sndGoodgame = GameObject.Find("Audio_GoodGame").GetComponent<AudioSource>();
        sndhitShip = GameObject.Find("Audio_hitShip").GetComponent<AudioSource>();
        sndFreeSpinActivated = GameObject.Find("Audio_FSActivated").GetComponent<AudioSource>();
        sndPickemBackGround = GameObject.Find("Audio_PickemBackGround").GetComponent<AudioSource>();
        sndBonusRackUp = GameObject.Find("Audio_BonusRackUp").GetComponent<AudioSource>();
        sndAlienAttackAnticipation = GameObject.Find("Audio_AlienAttackAnticipation").GetComponent<AudioSource>();
        sndWarmhole = GameObject.Find("Audio_WarmHole").GetComponent<AudioSource>();
        snd5FinalWarning = GameObject.Find("Audio_5FinalWarning").GetComponent<AudioSource>();
        sndBigWin = GameObject.Find("Audio_Bigwin").GetComponent<AudioSource>();
        sndFiveofAKind = GameObject.Find("Audio_FiveofaKind").GetComponent<AudioSource>();
        sndTotalBox = GameObject.Find("Audio_TotalBox").GetComponent<AudioSource>();
        sndGrowShot1 = GameObject.Find("Audio_GrowShot1").GetComponent<AudioSource>();
        sndGrowShot2 = GameObject.Find("Audio_GrowShot2").GetComponent<AudioSource>();
    }

    /// <summary>
    /// The two grow-shot sounds have separate sources with their own Stop, so one can be cut
    /// without silencing the other.
    /// </summary>
    public static void PlayGrowShot1Sound()
    {
        sndGrowShot1.Play();
    }

    public static void StopGrowShot1Sound()
    {
        sndGrowShot1.Stop();
    }

    public static void PlayGrowShot2Sound()
    {
        sndGrowShot2.Play();
    }

    public static void StopGrowShot2Sound()
    {
        sndGrowShot2.Stop();
    }

    /// <summary>
    /// AudioSource.Play restarts the clip from its start if it is already playing, so rapid repeat
    /// calls cut the earlier playback instead of overlapping it.
    /// </summary>
    public static void PlayTotalBoxSound()
    {
        sndTotalBox.Play();
    }

    public static void PlayBigWinSound()
    {
        sndBigWin.Play();
    }

    public static void PlayFiveofaKindSound()
    {
        sndFiveofAKind.Play();
    }

    public static void Play5FinalWarningSound()
    {
        snd5FinalWarning.Play();
    }

    public static void PlayWarmHoleSound()
    {
        sndWarmhole.Play();
    }

    public static void StopWarmHoleSound()
    {
        sndWarmhole.Stop();
    }

    public static void PlayAlienAttackAnticipation()
    {
        sndAlienAttackAnticipation.Play();
    }

    public static void playBonusRackupSound()
    {
        sndBonusRackUp.Play();
    }

    /// <summary>
    /// Also starts sndRollUpEnd, so callers get the closing sound without a separate call;
    /// StopWinCelebrationSound ends the same way.
    /// </summary>
    public static void StopBonusRackUpSound()
    {
        sndBonusRackUp.Stop();
        sndRollUpEnd.Play();

    }

    /// <summary>
    /// The pick'em, bonus and free-spin music are started and stopped in pairs here; whether they
    /// repeat depends on each AudioSource's loop setting in the scene.
    /// </summary>
    public static void PlayPickemBackGroundSound()
    {
        sndPickemBackGround.Play();
    }

    public static void StopPickemBackGroundSound()
    {
        sndPickemBackGround.Stop();
    }

    public static void PlayFreeSpinActivatedSound() {
        sndFreeSpinActivated.Play();
    }

    public static void PlayHitShipSound()
    {
        sndhitShip.Play();
    }

    public static void PlayGoodGameSound()
    {
        sndGoodgame.Play();
    }
    public static void PlayWonAceSound()
    {
        sndWonAce.Play();
    }

    public static void playWonRookieSound()
    {
        sndWonRookie.Play();
    }

    public static void playWonVeteranSound()
    {
        sndWonveteran.Play();
    }

    public static void playMajesticSound()
    {
        sndMajestic.Play();
    }

    public static void StopMajesticSound()
    {
        sndMajestic.Stop();
    }

    public static void PlayT1Sound()
    {
        sndT1.Play();
    }

    public static void PlayShockWaveSound()
    {
        sndShockWaveExpand.Play();
    }

    public static void PlayCoininSound()
    {
        sndCoinin.Play();
    }

    public static void PlayShieldReadySound()
    {
        sndShieldReady.Play();
    }

    public static void PlayBonusBlastSound()
    {
        sndBonusBlast.Play();
    }

    public static void PlayAlertOnlySound()
    {
        sndAlertonly.Play();
    }

    public static void PlaySpinClickSound()
    {
        sndSpinClick.Play();
    }

    public static void PlayFSWildFoundSound()
    {
        sndFSWildFound.Play();
    }

    public static void playFSFreeMusicSound()
    {
        sndFSFreeMusic.Play();
    }

    public static void StopFSFreeMusicSound()
    {
        sndFSFreeMusic.Stop();
    }

    public static void playAquiringTargetSound()
    {
        sndFSAquiringTargets.Play();
    }

    public static void StopAquiringTargetSound()
    {
        sndFSAquiringTargets.Stop();
    }

    public static void playFSMovedownSound()
    {
        sndFSMoveDown.Play();
    }

    public static void playFSMoveUpSound()
    {
        sndFSMoveup.Play();
    }

    public static void PlayFSBonusWonSound()
    {
        sndFSBonusWon.Play();
    }

    public static void playFSAnticipation1Sound()
    {
        sndFSAnticipation1.Play();
    }

    public static void playFSAnticipation2Sound()
    {
        sndFSAnticipation2.Play();
    }

    /// <summary>
    /// Reel spin and reel stop use separate sources, so a stop sound can play while the spin sound
    /// continues.
    /// </summary>
    public static void PlayReelSpinSound()
    {
        sndReelSpin.Play();
    }

    public static void StopReelSpinSound()
    {
        sndReelSpin.Stop();
    }

    public static void PlayReelStopSound()
    {
        sndReelStop.Play();
    }

    public static void StopReelStopSound()
    {
        sndReelStop.Stop();
    }

    /// <summary>
    /// The win celebration uses the roll-up intro source; there is no separate celebration object.
    /// </summary>
    public static void PlayWinCelebrationSound()
    {
        sndRollUpIntro.Play();
    }

    /// <summary>
    /// Stops the intro, then starts the ending in that order. The ending plays even if the intro
    /// was not playing.
    /// </summary>
    public static void StopWinCelebrationSound()
    {
        sndRollUpIntro.Stop();
        sndRollUpEnd.Play();
    }

    public static void PlayBonusWindUpSound()
    {
        sndBonusWindUp.Play();
    }

    public static void StopBonusWindUpSound()
    {
        sndBonusWindUp.Stop();
    }
    
    public static void PlayBonusBackGroundSound(){
        sndBonusBackGround.Play();
    }

    public static void StopBonusBackGroundSound()
    {
        sndBonusBackGround.Stop();
    }

    /// <summary>
    /// Searches the scene on every call instead of using the cache, so it reaches sources Init
    /// never loaded, at the cost of a lookup each time. A name with no active object makes Find
    /// return null, and the next line throws.
    /// </summary>
    public static void Play(string gameObjectName)
    {
        GameObject gameObject = GameObject.Find(gameObjectName);
        AudioSource audio = (AudioSource)gameObject.GetComponent<AudioSource>();
        audio.Play();
    }

    /// <summary>
    /// Uses the same lookup as Play; stopping a source that is not playing has no effect.
    /// </summary>
    public static void Stop(string gameObjectName)
    {
        GameObject gameObject = GameObject.Find(gameObjectName);
        AudioSource audio = (AudioSource)gameObject.GetComponent<AudioSource>();
        audio.Stop();
    }
}
