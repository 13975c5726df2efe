/*
 * Drives a machine's legacy Animation clips and turns clip playback into sounds and gameplay
 * callbacks. Public methods such as doAttack, doMoveUp and startTakeover play a clip sequence that
 * ends by queuing the passive loop. While the sequence runs, _isIdle is false; the AnimationEvent
 * at the start of the passive clip sets it back to true through OnLoopStartedEvent.
 * setupAnimationEvents attaches events at time 0, at fixed offsets or at a clip's end, naming the
 * handler methods below. Those handlers play TileSound effects or call back into the
 * MachineBehaviour found two levels up the transform hierarchy.
 */
using UnityEngine;

public class MachineAnimationSetup : MonoBehaviour {
	public const string PASSIVE = "passive";
	/// <summary>
	/// IDLE has the same value as PASSIVE, so queuing IDLE plays the passive clip and fires the
	/// events registered on PASSIVE, including the one that releases the idle lock.
	/// </summary>
	public const string IDLE = "passive";
	public const string PASSIVE_TO_DEFENCE = "passiveToDefence";
	public const string DEFENCE = "defence";
	public const string DEFENCE_TO_DESTRUCTION = "defendeToDestruction";

	public const string PASSIVE_TO_AGGRESSIVE = "passiveToAggressive";
	public const string AGGRESSIVE_TO_ATTACK_TO_AGGRESSIVE = "attackToAggressive";
	public const string AGGRESSIVE_TO_PASSIVE = "aggressiveToPassive";

	public const string PASSIVE_TO_INVADING = "passiveToInvading";
	public const string INVADING_TO_PASSIVE = "invadingToPassive";
	public const string DEFENCE_TO_AGGRESSIVE = "defenceToAggressive";
	public const string AGGRESSIVE_TO_DEFENCE = "aggressiveToDefence";
	public const string DEFENCE_TO_PASSIVE = "defenceToPassive";

	public const string PASSIVE_TO_SUPER_PASSIVE = "passiveToSuperPassive";
	public const string SUPER_PASSIVE_PEAK = "superPassivePeak";
	public const string SUPER_PASSIVE_TO_PASSIVE = "superPassiveToPassive";

	public const string PASSIVE_TO_INVADING_CHILD = "child";
	
	public const string BUILD = "building";

	public const string MOVE_UP = "moveUp";
	public const string MOVE_DOWN = "moveDown";

	public const string AGGRESSIVE_TO_FIRE_TO_AGGRESSIVE = "attackFlame";
	public const string DEF_POSE = "defPose";

	/// <summary>
	/// Set by doAttack and read by OnPassiveToAggresive when the chosen clip starts, to pick the
	/// sound at the same index in attackSounds; the two arrays must keep the same length and order.
	/// </summary>
	private int attackAnimationNr = 0;

	string[] attackAnimations = { "attackToAggressive", "attackFlame" };
	TileSound.RobotEffects[] attackSounds = { TileSound.RobotEffects.Attack45, TileSound.RobotEffects.attack_flame } ;

	private Animation anim;

	private TileSound tileSound;
	private MachineBehaviour machineBehaviour;

	private string currentAnimationLock = "none";
	private bool _isIdle = true;
	/// <summary>
	/// Static, so only the first instance to reach Start adds events; any later instance adds none
	/// of its own.
	/// </summary>
	public static bool isSet = false;
	public bool isIdle {
		get {
			return _isIdle;
		}
	}
	
	void Awake()
	{
		// Expects this object to sit two levels below the MachineBehaviour; if the object has no
		// parent, reading parent.parent throws.
		machineBehaviour = transform.parent.parent.GetComponent<MachineBehaviour>();
		if(machineBehaviour == null)
		{
			Debug.LogWarning("Could not find machineBehaviour. Animation triggers are disabled");
		}
		// Caches the legacy Animation component of this GameObject; the added events call methods
		// by name on this same object, which is why their handlers live in this class.
		anim = animation;
	}
	
	void Start ()
	{
		// tileSound stays null when no MachineBehaviour was found; the sound handlers then log a
		// warning instead of playing.
		if(machineBehaviour != null)
			tileSound = machineBehaviour.tileScript.tileSound;
		if(!isSet)
			setupAnimationEvents();
	}

	public void startAnimations()
	{
		// Runs only while idle; the passive clip queued after the build clip fires
		// OnLoopStartedEvent at its start, which sets _isIdle back to true.
		if(!_isIdle) return;
		_isIdle = false;

		currentAnimationLock = "BUILD";
		anim.Play(BUILD);
		anim.PlayQueued(IDLE);
	}


	
	
	/// <summary>
	/// Takes the lock only when idle. The lock name is used only in the log message; the passive
	/// loop's start event releases the lock.
	/// </summary>
	bool canPlayAnimation(string animationName)
	{
		if(!_isIdle)
		{
			Debug.Log("Cant play animation: " + animationName + ". Currently playing: " + currentAnimationLock);
			return false;
		}
		currentAnimationLock = animationName;
		_isIdle = false;
		return true;
	}
	
	void setupAnimationEvents()
	{
		// AddEvent appends rather than replaces, so running this setup twice would fire every
		// handler twice; isSet is set first to prevent that.
		isSet = true;
		setupAnimationStart(PASSIVE, "OnLoopStartedEvent");
		setupAnimationStart(BUILD, "OnBuild");

		setupAnimationStart(PASSIVE_TO_AGGRESSIVE, "PassiveToAggresive");

		setupAnimationStart(PASSIVE_TO_INVADING, "OnPassiveToInvading");
		setupAnimationStart(MOVE_UP, "OnMovingUp");
		
		setupAnimationStart(PASSIVE_TO_DEFENCE, "OnPassiveToDefence");
		setupAnimationStart(MOVE_DOWN, "OnMovingDown");
		
		// DEFENCE gets two start events: one releases the lock like the passive loop, the other
		// plays the defence sound.
		setupAnimationStart(DEFENCE, "OnLoopStartedEvent");
		setupAnimationStart(DEFENCE, "StartedDefenceSound");

		setupAnimationStart(PASSIVE_TO_SUPER_PASSIVE, "OnPassiveToSuperPassive");
		setupAnimationStart(SUPER_PASSIVE_TO_PASSIVE, "OnSuperPassiveToPassive");
		
		setupAnimationStart(INVADING_TO_PASSIVE, "OnInvadingToPassive");
		setupAnimationStart(AGGRESSIVE_TO_PASSIVE, "OnAggresiveToPassive");
		
		setupAnimationStart(DEFENCE_TO_DESTRUCTION, "OnDefenceToDestructionStart");

		// Both attack clips start with the same handler, which picks the sound from attackSounds
		// by attackAnimationNr.
		setupAnimationStart(AGGRESSIVE_TO_FIRE_TO_AGGRESSIVE, "OnPassiveToAggresive");
		setupAnimationStart(AGGRESSIVE_TO_ATTACK_TO_AGGRESSIVE, "OnPassiveToAggresive");

		// At 1.75 s into the destruction clip, OnDefenceToDestruction starts the MachineBehaviour
		// death coroutine.
		setupAnimation(DEFENCE_TO_DESTRUCTION, "OnDefenceToDestruction", 1.75f, true);
		setupAnimation(MOVE_UP, "onMoveUpTrigger", 0.3f);
		setupAnimation(MOVE_DOWN, "onMoveDownTrigger", 0.3f);
		// The hit fires 0.3 s into the swing clip and 0.1 s into the flame clip; the true flag
		// makes onAttackTrigger receive the clip name.
		setupAnimation(AGGRESSIVE_TO_ATTACK_TO_AGGRESSIVE, "onAttackTrigger", 0.3f, true);
		setupAnimation(AGGRESSIVE_TO_FIRE_TO_AGGRESSIVE, "onAttackTrigger", 0.1f, true);

		// Fires as the clip reaches its end and stops all playback, leaving no passive clip
		// queued.
		setupAnimationEnd(PASSIVE_TO_SUPER_PASSIVE, "OnPassiveToSuperPassiveDoneEvent");
	}
	
	void StartedDefenceSound()
	{
		tileSound.playSound(TileSound.RobotEffects.Defence30);
	}
	
	void OnBuild()
	{
		if(tileSound == null)
		{
			Debug.LogWarning("tilesound is null");
			return;
		}
		
		tileSound.playSound(TileSound.RobotEffects.nirvanaToPassive);
	}
	
	void OnPassiveToInvading()
	{
		if(tileSound == null)
		{
			Debug.LogWarning("tilesound is null");
			return;
		}
		tileSound.playSound(TileSound.RobotEffects.Invading30);
	}
	void OnPassiveToDefence()
	{
	}

	void PassiveToAggresive()
	{
		if(tileSound == null)
		{
			Debug.LogWarning("tilesound is null");
			return;
		}
		
		tileSound.playSound(TileSound.RobotEffects.PassiveToAggresive90);
	}
	
	void OnSuperPassiveToPassive()
	{
		if(tileSound == null)
		{
			Debug.LogWarning("tilesound is null");
			return;
		}
		tileSound.playSound(TileSound.RobotEffects.nirvanaToPassive);
	}
	void OnPassiveToSuperPassive()
	{
		if(tileSound == null)
		{
			Debug.LogWarning("tilesound is null");
			return;
		}
		tileSound.playSound(TileSound.RobotEffects.passiveToNirvarna);
	}
	void OnMovingDown()
	{
		if(tileSound == null)
		{
			Debug.LogWarning("tilesound is null");
			return;
		}
		tileSound.playSound(TileSound.RobotEffects.goingDown, true);
	}
	
	void onMoveUpTrigger()
	{
		if(machineBehaviour == null)
		{
			return;
		}
		machineBehaviour.moveUpTrigger();
	}
	
	void onMoveDownTrigger()
	{
		if(machineBehaviour == null)
		{
			return;
		}
		machineBehaviour.moveDownTrigger();
	}
	
	/// <summary>
	/// Receives the stringParameter set by setupAnimation, "attackToAggressive" or "attackFlame",
	/// and passes it on to MachineBehaviour.
	/// </summary>
	void onAttackTrigger(string animationString)
	{
		machineBehaviour.onAttackEventTrigger(animationString);
	}
	
	void OnMovingUp()
	{
		if(tileSound == null)
		{
			Debug.LogWarning("tilesound is null");
			return;
		}
		tileSound.playSound(TileSound.RobotEffects.goingUp, true);
	}
	
	void OnInvadingToPassive()
	{
		if(tileSound == null)
		{
			Debug.LogWarning("tilesound is null");
			return;
		}
		tileSound.playSound(TileSound.RobotEffects.invadingToPassive);
	}
	
	void OnAggresiveToPassive()
	{
		if(tileSound == null)
		{
			Debug.LogWarning("tilesound is null");
			return;
		}
		tileSound.playSound(TileSound.RobotEffects.ArgressiveToPassive);
	}
	
	/// <summary>
	/// Neither hibernate method checks or changes the idle lock; the end event of this clip stops
	/// all clips until exitHybernate crossfades back.
	/// </summary>
	public void enterHybernate()
	{
		anim.CrossFade(PASSIVE_TO_SUPER_PASSIVE);
	}
	public void exitHybernate()
	{
		anim.CrossFade(SUPER_PASSIVE_TO_PASSIVE);
	}
	
	
	void OnPassiveToAggresive()
	{

		if(tileSound == null)
		{
			Debug.LogWarning("tilesound is null");
			return;
		}

		tileSound.playSound(attackSounds[attackAnimationNr]);
	}
	
	void OnDefenceToDestruction()
	{
		StartCoroutine(machineBehaviour.deathCoroutine());
	}
	void OnDefenceToDestructionStart()
	{
		if(tileSound == null)
		{
			Debug.LogWarning("tilesound is null");
			return;
		}
		tileSound.playSound(TileSound.RobotEffects.destruction, true);

	}
	
	/// <summary>
	/// Fired at time 0 of the passive and defence clips; this is the only place that sets _isIdle
	/// back to true.
	/// </summary>
	public void OnLoopStartedEvent()
	{
		_isIdle = true;
	}
	
	void setupAnimationEnd(string targetAnimationName, string functionName)
	{
		// GetClip returns null for a name the Animation component lacks, and the next access then
		// throws; the same holds in the two helpers below.
		AnimationClip animationClip = anim.GetClip(targetAnimationName);
		AnimationEvent animationEvent = new AnimationEvent();
		animationEvent.time = animationClip.length;
		animationEvent.functionName = functionName;
		animationClip.AddEvent(animationEvent);
	}
	
	void setupAnimation(string targetAnimationName, string functionName, float time, bool sendAnimationEvent = false)
	{
		AnimationClip animationClip = anim.GetClip(targetAnimationName);
		AnimationEvent animationEvent = new AnimationEvent();
		animationEvent.time = time;
		// With the flag, the handler gets the clip name as its string argument; without it, no
		// string is set.
		if(sendAnimationEvent)
			animationEvent.stringParameter = targetAnimationName;
		animationEvent.functionName = functionName;
		animationClip.AddEvent(animationEvent);
	}
	
	void setupAnimationStart(string targetAnimationName, string functionName)
	{
		AnimationClip animationClip = anim.GetClip(targetAnimationName);
		AnimationEvent animationEvent = new AnimationEvent();
		animationEvent.time = 0;
		animationEvent.functionName = functionName;
		animationClip.AddEvent(animationEvent);
	}



	public void doMoveUp()
	{
		// The label only feeds the log; after MOVE_UP ends, the passive clip crossfades in and its
		// start event clears the lock.
		if(!canPlayAnimation("MOVE_UP"))
		{
			return;
		}
		anim.Play(MOVE_UP);
		anim.CrossFadeQueued(IDLE);
	}
	
	public void doMoveDown()
	{
		if(!canPlayAnimation("MOVE_DOWN"))
		{
			return;
		}
		anim.Play(MOVE_DOWN);
		anim.CrossFadeQueued(IDLE);
	}
	
	/// <summary>
	/// Skips canPlayAnimation and interrupts whatever is running; neither queued clip carries
	/// OnLoopStartedEvent, so the lock stays taken.
	/// </summary>
	public void OnDie()
	{
		currentAnimationLock = "DIE";
		anim.CrossFade(PASSIVE_TO_DEFENCE);
		anim.PlayQueued(DEFENCE_TO_DESTRUCTION);
		_isIdle = false;
	}
	
	public void doAttack()
	{
		// Rejects a request while any clip of an earlier attack chain plays, with its own log
		// message, before the general idle check.
		if(anim.IsPlaying(PASSIVE_TO_AGGRESSIVE)
		   || anim.IsPlaying(AGGRESSIVE_TO_ATTACK_TO_AGGRESSIVE)
		   || anim.IsPlaying(AGGRESSIVE_TO_FIRE_TO_AGGRESSIVE)
		   || anim.IsPlaying(AGGRESSIVE_TO_PASSIVE))
		{
			Debug.Log("Trying to play attack animation while already playing attack animation. slower attack speed?");
			return;
		}
		if(!canPlayAnimation("ATTACK"))
		{
			return;
		}
		
		anim.CrossFade(PASSIVE_TO_AGGRESSIVE);
		// The int overload of Random.Range excludes the upper bound. With two entries it yields 0,
		// the swing clip with the Attack45 sound and a hit at 0.3 s, or 1, the flame clip with
		// attack_flame and a hit at 0.1 s.
		attackAnimationNr = Random.Range(0, attackAnimations.Length);
		anim.PlayQueued(attackAnimations[attackAnimationNr]);
		anim.PlayQueued(AGGRESSIVE_TO_PASSIVE);
		anim.PlayQueued(IDLE);
	}
	
	void OnPassiveToSuperPassiveDoneEvent()
	{
		anim.Stop();
	}
	
	

	public void startTakeover()
	{
		// Takes the lock without checking it, overriding any clip in progress; the queued passive
		// loop releases it.
		_isIdle = false;
		currentAnimationLock = "TAKEOVER";
		anim.CrossFade(PASSIVE_TO_INVADING);
		anim.PlayQueued(INVADING_TO_PASSIVE);
		anim.PlayQueued(IDLE);
	}

	internal void playSpawn() {
		// Same forced lock: plays the child clip, then the build clip, whose start event plays the
		// build sound, then the passive loop.
		_isIdle = false;
		currentAnimationLock = "SPAWN";

		anim.Play(PASSIVE_TO_INVADING_CHILD);
		anim.PlayQueued(BUILD);
		anim.PlayQueued(IDLE);
	}


	
}
