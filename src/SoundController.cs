/*
 * Plays the game's one-off sound effects and voice lines. Start loads each clip once from
 * Resources into private fields. Each public Sound method picks one of them, sometimes at random,
 * and passes it with a volume, pitch and priority to PlayAudioClip. PlayAudioClip spawns a pooled
 * AudioShot object with its own AudioSource and returns it to the pool after the clip's length.
 * Awake stores the component in a static field so the two static methods can reach it. Dead-block
 * and chain-explosion sounds are throttled by one-second flag coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class SoundController : MonoBehaviour {
	/// <summary>
	/// Holds the last roll made by SoundVoiceGameOver or SoundEffectGameOver, 0 to 2, and is
	/// overwritten on every call to either.
	/// </summary>
	public int random;
	
	private AudioClip _blockSelect;
	private AudioClip _deadBlock;
	private AudioClip _blackHole;
	private AudioClip _bombExplode;
	private AudioClip _bombIgnite;
	private AudioClip _chainComplete1;
	private AudioClip _chainComplete2;
	private AudioClip _chainComplete3;
	private AudioClip _chainComplete4;
	private AudioClip _select;
	private AudioClip _select2;
	private AudioClip _newBlock;
	private AudioClip _bombSwitch;
	private AudioClip _detonateExplode;
	private AudioClip _xBlock;
	private AudioClip _clearColor;
	private AudioClip _blockPopOut;
	private AudioClip _gameOverEffect1;
	private AudioClip _gameOverEffect2;
	private AudioClip _gameOverEffect3;
	private AudioClip _puzzleFail;
	private AudioClip _achievement;
	private AudioClip _gameSummarySound;
	private AudioClip _boom;
	private AudioClip _glassBreak;
	
	private AudioClip _voiceBegin;
	private AudioClip _voiceBlackHole;
	private AudioClip _voiceBlast;
	private AudioClip _voiceClearColor;
	private AudioClip _voiceComplete;
	private AudioClip _voiceDetonate;
	private AudioClip _voiceGameOver1;
	private AudioClip _voiceGameOver2;
	private AudioClip _voicePuzzle;
	private AudioClip _voiceVexBlocks;
	private AudioClip _voiceVexcellent;
	private AudioClip _voiceVexceptional;
	private AudioClip _voiceVexemplary;
	private AudioClip _voiceVexquisite;
	private AudioClip _voiceVextinction;
	private AudioClip _voiceXBlock;
	private AudioClip _voiceNoMoves;
	private AudioClip _voiceVextraordinary;
	private AudioClip _voiceGood;
	private AudioClip _voiceVexPuzzles;
	
	/// <summary>
	/// Shared scratch slot: each Sound method stores its chosen clip here just before playing it,
	/// so its value only matters within that call.
	/// </summary>
	private AudioClip _clip;
	
	
	
	/// <summary>
	/// Set in Start to this component's own GameObject, whose position and rotation every spawned
	/// sound takes.
	/// </summary>
	private GameObject _mainCamera;
	private GameObject _audioShot;

	/// <summary>
	/// While true, further dead-block requests are dropped rather than queued; the chain-explosion
	/// flag below works the same way.
	/// </summary>
	private bool _deadBlockTimer = false;
	private bool _chainExplodeTimer = false;

	/// <summary>
	/// The last Awake to run wins. The static methods dereference this field, so calling them
	/// before any SoundController has woken throws a NullReferenceException.
	/// </summary>
	private static SoundController _instance = null;
	void Awake()
	{
		_instance = this;
	}
	void Start (){
		// Naming conventions:
		// Underscore (_) prefix on private variables, cap after that: _myPrivateVariable
		_audioShot = Resources.Load("AudioShot") as GameObject; // for one off sounds
		_mainCamera = gameObject;
		
		// load shared resources and sound effects
		_blockSelect = Resources.Load("Audio/Effects/blockSelect") as AudioClip;
		_deadBlock = Resources.Load("Audio/Effects/DeadBlock") as AudioClip;
		_blackHole = Resources.Load("Audio/Effects/BlackHole") as AudioClip;
		_bombExplode = Resources.Load("Audio/Effects/BombExplode") as AudioClip;
		_bombIgnite = Resources.Load("Audio/Effects/BombIgnite") as AudioClip;
		_chainComplete1 = Resources.Load ("Audio/Effects/ChainComplete1") as AudioClip;
		_chainComplete2 = Resources.Load ("Audio/Effects/ChainComplete2") as AudioClip;
		_chainComplete3 = Resources.Load ("Audio/Effects/ChainComplete3") as AudioClip;
		_chainComplete4 = Resources.Load ("Audio/Effects/ChainComplete4") as AudioClip;
		_select = Resources.Load ("Audio/Effects/Select") as AudioClip;
		_select2 = Resources.Load ("Audio/Effects/Select2") as AudioClip;
		_newBlock = Resources.Load ("Audio/Effects/NewBlock") as AudioClip;
		_bombSwitch =  Resources.Load ("Audio/Effects/BombSwitch") as AudioClip;
		_detonateExplode = Resources.Load ("Audio/Effects/DetonateExplosion") as AudioClip;
		_xBlock =  Resources.Load ("Audio/Effects/PowerUpXBlock") as AudioClip; 
		_clearColor = Resources.Load ("Audio/Effects/PowerUpClearColor") as AudioClip;
		_blockPopOut = Resources.Load ("Audio/Effects/BlockPopOut") as AudioClip;
		_gameOverEffect1 = Resources.Load ("Audio/Effects/GameOverEffect1") as AudioClip;
		_gameOverEffect2 = Resources.Load ("Audio/Effects/GameOverEffect2") as AudioClip;
		_gameOverEffect3 = Resources.Load ("Audio/Effects/GameOverEffect3") as AudioClip;
		_puzzleFail = Resources.Load ("Audio/Effects/PuzzleFail") as AudioClip;
		_achievement = Resources.Load ("Audio/Effects/Achievement") as AudioClip;
		_gameSummarySound = Resources.Load ("Audio/Effects/GameSummarySound") as AudioClip;
		_boom  = Resources.Load ("Audio/Effects/Boom") as AudioClip;
		_glassBreak = Resources.Load ("Audio/Effects/GlassBreak") as AudioClip;
		
		_voiceBegin = Resources.Load ("Audio/Voice/Begin") as AudioClip;
		_voiceBlackHole = Resources.Load ("Audio/Voice/BlackHole") as AudioClip;
		_voiceBlast = Resources.Load ("Audio/Voice/Blast") as AudioClip;
		_voiceClearColor = Resources.Load ("Audio/Voice/ClearColor") as AudioClip;
		_voiceComplete = Resources.Load ("Audio/Voice/Complete") as AudioClip;
		_voiceDetonate = Resources.Load ("Audio/Voice/Detonate") as AudioClip;
		_voiceGameOver1 = Resources.Load ("Audio/Voice/GameOver1") as AudioClip;
		_voiceGameOver2 = Resources.Load ("Audio/Voice/GameOver2") as AudioClip;
		_voicePuzzle = Resources.Load ("Audio/Voice/Puzzle") as AudioClip;
		_voiceVexBlocks = Resources.Load ("Audio/Voice/VexBlocks") as AudioClip;
		_voiceVexPuzzles = Resources.Load ("Audio/Voice/VexPuzzles") as AudioClip;
		_voiceVexcellent = Resources.Load ("Audio/Voice/Vexcellent") as AudioClip;
		_voiceVexceptional = Resources.Load ("Audio/Voice/Vexceptional") as AudioClip;
		_voiceVexemplary = Resources.Load ("Audio/Voice/Vexemplary") as AudioClip;
		_voiceVexquisite = Resources.Load ("Audio/Voice/Vexquisite") as AudioClip;
		_voiceVextinction = Resources.Load ("Audio/Voice/Vextinction") as AudioClip;
		_voiceXBlock = Resources.Load ("Audio/Voice/XBlock") as AudioClip;
		_voiceGood  = Resources.Load ("Audio/Voice/Good") as AudioClip;
		_voiceVextraordinary = Resources.Load ("Audio/Voice/Vextraordinary") as AudioClip;
		
		// Both throttles start open, so the first dead-block and chain-explosion requests always
		// play.
		_deadBlockTimer = false;
		_chainExplodeTimer = false;
	}
	
	
	/// <summary>
	/// Uses voiceVolume, not soundVolume, so this effect follows the voice volume setting.
	/// </summary>
	public void SoundGlassBreak(){
		_clip = _glassBreak;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	public void SoundXBlock(){
		_clip = _xBlock;
		PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, 1f, 128);
	}
	public void SoundClearColor(){
		_clip = _clearColor;
		PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, 1f, 128);
	}
	public void SoundBlockPopOut(){
		_clip = _blockPopOut;
		PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, 1f, 128);
	}
	
	/// <summary>
	/// Static entry point for callers without a reference; it forwards to the instance kept by
	/// Awake.
	/// </summary>
	public static void SoundVoiceBeginStatic(){
		_instance.SoundVoiceBegin ();
	}
	
	public void SoundVoiceBegin(){
		_clip = _voiceBegin;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128 );
	}
	
	public void SoundVoiceBlackHole(){
		_clip = _voiceBlackHole;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128 );
	}
	
	public void SoundVoiceBlast(){
		_clip = _voiceBlast;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	public void SoundVoiceClearColor(){
		_clip = _voiceClearColor;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	
	public void SoundVoiceComplete(){
		_clip = _voiceComplete;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	
	public void SoundVoiceDetonate(){
		_clip = _voiceDetonate;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	
	/// <summary>
	/// Random.Range with int arguments excludes the maximum, so random is 0, 1 or 2, and each of
	/// the three lines has a one-in-three chance.
	/// </summary>
	public void SoundVoiceGameOver(){
		random = UnityEngine.Random.Range(0,3);
		if(random == 0){ _clip = _voiceGameOver1; }
		if(random == 1){ _clip = _voiceGameOver2; }
		if(random == 2){ _clip = _voiceVextinction; }		
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	public void SoundGameSummary(){
		_clip = _gameSummarySound;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	public void SoundVoiceNoMoves(){
	}
	/// <summary>
	/// Picks one of three effects the same way as SoundVoiceGameOver, at voiceVolume and priority
	/// 60. Unity treats lower priority numbers as more important (0 highest, 256 lowest), so this
	/// outranks the default 128 when voices run short.
	/// </summary>
	public void SoundEffectGameOver(){
		random = UnityEngine.Random.Range(0,3);
		if(random == 0){ _clip = _gameOverEffect1; }
		if(random == 1){ _clip = _gameOverEffect2; }
		if(random == 2){ _clip = _gameOverEffect3; }		
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f,  60);
	}
	
	/// <summary>
	/// Index 0 to 4 of the last perfect-summary line, kept across calls. It starts at 0, so a first
	/// roll of 0 is bumped to 1.
	/// </summary>
	private static int _lastSoundGameSummaryVoice;
	
	/// <summary>
	/// Static, so every field and PlayAudioClip are reached through _instance. A perfect result
	/// plays one of five voice lines and passes the matching word to LabelVex.ShowPopupText with
	/// 0.7. Otherwise it plays the Good line with its word. It plays at priority 50, above the
	/// default 128.
	/// </summary>
	public static void SoundGameSummaryVoice(bool perfect){
	if(perfect){
		 // Depending on the rate that levels are played, may want to keep track of which previous clips used and not use them once played...for a bit
		int randomInt = UnityEngine.Random.Range(0,5); // max is exclusive
		// prevent playing same sound twice in a row
		if(randomInt == _lastSoundGameSummaryVoice){
			  // On a repeat the index steps to the next one, wrapping past 4: last 4 with a roll
			  // of 4 gives 5, then 0; last 2 with a roll of 2 gives 3. So the same perfect line
			  // never plays twice in a row.
			  randomInt++;
			if(randomInt > 4){
				randomInt = 0;
			}
		}
		_lastSoundGameSummaryVoice = randomInt;
		if(randomInt == 0){ _instance._clip = _instance._voiceVexcellent; LabelVex.ShowPopupText("Vexcellent", 0.7f); }
		if(randomInt == 1){ _instance._clip = _instance._voiceVexceptional; LabelVex.ShowPopupText("Vexceptional", 0.7f);}
		if(randomInt == 2){ _instance._clip = _instance._voiceVexemplary; LabelVex.ShowPopupText("Vexemplary", 0.7f);}
		if(randomInt == 3){ _instance._clip = _instance._voiceVexquisite; LabelVex.ShowPopupText("Vexquisite", 0.7f);}
		if(randomInt == 4){ _instance._clip = _instance._voiceVextraordinary; LabelVex.ShowPopupText("Vextraordinary", 0.7f);}
		}else{
		_instance._clip =_instance._voiceGood;
			LabelVex.ShowPopupText("Good", 0.7f);
		}
		_instance.PlayAudioClip( _instance._clip, _instance._mainCamera.transform.position, _instance.voiceVolume, 1f, 50);
	}
			
	
	public void SoundVoicePuzzle(){
		_clip = _voicePuzzle;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	public void SoundVoiceVexBlocks(){
		_clip = _voiceVexPuzzles;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	
	
	public void SoundVoiceVexcellent(){
		_clip = _voiceVexcellent;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	public void SoundVoiceVexceptional(){
		_clip = _voiceVexceptional;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	public void SoundVoiceVexquisite(){
		_clip = _voiceVexquisite;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	public void SoundVoiceVexemplary(){
		_clip = _voiceVexemplary;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	public void SoundVoiceVextraordinary(){
		_clip = _voiceVextraordinary;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	public void SoundVoiceVextinction(){
		_clip = _voiceVextinction;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	
	}
	public void SoundVoiceXBlock(){
		_clip = _voiceXBlock;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	public void SoundVoiceGood(){
		_clip = _voiceGood;
		PlayAudioClip( _clip, _mainCamera.transform.position, voiceVolume, 1f, 128);
	}
	
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Pitch comes from the caller; 1 plays the clip at normal speed and tone.
	/// </summary>
	public void SoundBlockSelect(float pitch){
		_clip = _blockSelect;
		PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, pitch, 128);
	}
	
	/// <summary>
	/// A fixed volume of 0.25 ignores soundVolume. Pitch 0.5 plays the clip an octave lower at half
	/// speed.
	/// </summary>
	public void SoundNewBlock(){
		_clip = _newBlock;
		PlayAudioClip( _clip, _mainCamera.transform.position, 0.25f, 0.5f,  128);
	}
	
	/// <summary>
	/// StartCoroutine runs DeadBlockCountdown up to its first yield at once, so _deadBlockTimer is
	/// already true when PlayAudioClip is reached. Any call in the next second returns silently.
	/// </summary>
	public void SoundDeadBlock(){
		if(!_deadBlockTimer){
			_clip = _deadBlock;
			StartCoroutine(DeadBlockCountdown());
			PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, 1f,  128);
		}
	}
	
	/// <summary>
	/// WaitForSeconds counts scaled time, so with Time.timeScale at 0 the flag stays set and the
	/// sound stays muted until time resumes.
	/// </summary>
	public IEnumerator DeadBlockCountdown()		{
		_deadBlockTimer = true;
   		yield return new WaitForSeconds(1f);
		_deadBlockTimer = false;
    }
	
	/// <summary>
	/// Same one-second throttle as SoundDeadBlock with its own flag, playing the boom clip at a
	/// fixed 0.5 volume.
	/// </summary>
	public void SoundChainExplode(){
		if(!_chainExplodeTimer){
		
			_clip = _boom;
			StartCoroutine(ChainExplodeCountdown());
			PlayAudioClip( _clip, _mainCamera.transform.position, 0.5f, 1f,  128);
		}
	}
	
	public void SoundChainExplodeSmall(){
	}
	
	
	public IEnumerator ChainExplodeCountdown()		{
		_chainExplodeTimer = true;
   		yield return new WaitForSeconds(1f);
		_chainExplodeTimer = false;
    }
	
	public void SoundBlackHole(){
		_clip = _blackHole;
		PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, 1f,  128);
	}
	
	/// <summary>
	/// A fixed 0.1 volume keeps the ignite quiet whatever soundVolume is.
	/// </summary>
	public void SoundBombIgnite(){
		_clip = _bombIgnite;
		PlayAudioClip( _clip, _mainCamera.transform.position, 0.1f, 1f, 128);
	}
	
	public void SoundBombSwitch1(){
		_clip = _bombSwitch;
		PlayAudioClip( _clip, _mainCamera.transform.position, 0.5f, 1f, 128);
	}
	/// <summary>
	/// Same clip as SoundBombSwitch1 at pitch 1.5, so it sounds higher and plays faster.
	/// </summary>
	public void SoundBombSwitch2(){
		_clip = _bombSwitch;
		PlayAudioClip( _clip, _mainCamera.transform.position, 0.5f, 1.5f,  128);
	}
	
	public void SoundBombExplode(){
		_clip = _bombExplode;
		PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, 1f, 128);
	}
	
	public void SoundChainComplete1(){
		_clip = _chainComplete1;
		PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, 1f, 128);
	}
	public void SoundChainComplete2(){
		_clip = _chainComplete2;
		PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, 1f, 128);
	}
	public void SoundChainComplete3(){
		_clip = _chainComplete3;
		PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, 1f, 128);
	}
	public void SoundChainComplete4(){
		_clip = _chainComplete4;
		PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, 1f, 128);
	}
	
	public void SoundSelect(){
		_clip = _select;
		PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, 1f, 128);
	}
	
	public void SoundSelect2(){
		_clip = _select2;
		PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, 1f,  128);
	}
	
	public void SoundDetonateExplode(){
		_clip = _detonateExplode;
		PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, 1f, 128);
	}
	
	public void SoundPuzzleFail(){
		_clip = _puzzleFail;
		PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, 1f, 128);
	}
	
	public void SoundAchievement(){
		_clip = _achievement;
		PlayAudioClip( _clip, _mainCamera.transform.position, soundVolume, 1f, 128);
	}
	
	// volume settings
	public float soundVolume = 1f;
	public float musicVolume = 0.2f;
	/// <summary>
	/// Scales the voice lines and also the glass-break, game-over effect and game-summary sounds.
	/// </summary>
	public float voiceVolume = 1f;
	
	/// <summary>
	/// Nothing plays on this component itself. Each sound goes on the object CreatePooled hands
	/// back, always spawned at this object's position and rotation. priority defaults to 128.
	/// </summary>
	void PlayAudioClip (AudioClip clip, Vector3 position, float volume, float pitch, int priority = 128){
		
		// Create instantiated object
		GameObject go = ObjectPoolManager.CreatePooled(_audioShot, position, _mainCamera.transform.rotation);
		
		// check if "audio source" is there, otherwise add
		AudioSource aSource;
		// A recycled object keeps an AudioSource added on an earlier use, so that one is reused; a
		// fresh object gets one added. The properties set below are overwritten on each use.
		if(go.GetComponent<AudioSource>() == null){
			aSource = go.AddComponent<AudioSource>();
		}else{
			aSource = go.GetComponent<AudioSource>();
		}
 		// Logarithmic rolloff lowers volume with distance from the AudioListener.
 		aSource.rolloffMode = AudioRolloffMode.Logarithmic;
		
		
		aSource.clip = clip;
		aSource.volume = volume;
		aSource.pitch = pitch;
		aSource.priority = priority;
		aSource.Play ();
		// Hands the object back to ObjectPoolManager with the clip's length in seconds as the
		// delay; this read needs a non-null clip.
		ObjectPoolManager.DestroyPooled(go, clip.length);
	}
}
