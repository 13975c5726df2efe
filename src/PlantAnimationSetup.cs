/*
 * Drives a plant's legacy Animation component through spawn, passive, defensive, attack, damage,
 * death and grab/move states, and plays the matching TileSound clips. Public methods start a state
 * with Play or CrossFade. setupAnimationEvents adds clip events that call this class's callback
 * methods by name, so finishing one clip chains into the next state. The supposedToMove flag, set
 * by grabPlant and cleared by releasePlant, stops the grab callbacks from resuming a grabbed loop
 * once the plant has been released. Most methods fetch the Animation lazily, so they work even if
 * called before Awake.
 */
using UnityEngine;

public class PlantAnimationSetup : MonoBehaviour {
	public const string ATTACK = "attack";
	public const string DAMAGE = "damage";
	public const string DEFENSIVE = "defensive";
	public const string PASSIVE = "passive";
	public const string SPAWN = "spawn";
    public const string DEATH = "death";

	public const string PASSIVE_TO_DEFENSIVE = "passiveToDefensive";
	public const string DEFFENSIVE_TO_GRABBED = "defensiveToGrabbed";
	public const string MOVING_UP_TO_GRABBED = "movingUpToGrabbed";
	public const string GRABBED_TO_MOVING_UP = "grabbedUp";
	public const string PASSIVE_TO_GRABBED = "passiveToGrabbed";
	public const string GRABBED_ANDOR_MOVING_DOWN = "grabbedDown";
	public const string GRABBED_TO_PASSIVE = "grabbedToPassive";
	public const string MOVING_UP = "movingUp";

	// if spawn is playing it must not be added more than once
	public static bool isSet = false;

	PlantBehaviour behaviour;
	Animation anim;
    TileSound tileSound;

    private void Awake() {
        anim = animation;
		// Speed -1 plays this clip from its end back to its start. That is why its callback is
		// added with setupAnimationReversedEnd at 0.1 s instead of at clip.length.
		anim[GRABBED_TO_PASSIVE].speed = -1;

		// now certain animations can be setup
		// events can be added on top here ..
		setupAnimationEvents();

		// At half speed, a spawn clip of length L takes 2L seconds to play.
		anim[SPAWN].speed = 0.5f;
	}

	private void Start() {
		// Has no effect if Awake already ran setupAnimationEvents, because isSet is now true.
		setupAnimationEvents();
		// Expects PlantBehaviour on this object's grandparent. tileSound is taken from it and is
		// used without a null check in playDamage, playAttack, playDeath and startSpawning.
		behaviour = transform.parent.parent.gameObject.GetComponent<PlantBehaviour>();
        tileSound = behaviour.tileScript.tileSound;
	}

    public void playSpawn() {
		anim.Play(SPAWN);
    }

	bool supposedToMove;

    /// <summary>
    /// Chooses the transition from the current state. ATTACK reuses the defensive transition, and
    /// any other state falls back to the passive one. The transition's end callback then starts the
    /// grabbed loop, but only if the flag is still set.
    /// </summary>
    public void grabPlant() {
		supposedToMove = true;
		if(anim == null) {
			anim = animation;
		}
		if(anim.IsPlaying(PASSIVE)) {
			anim.CrossFade(PASSIVE_TO_GRABBED);
		} else if(anim.IsPlaying(DEFENSIVE)) {
			anim.CrossFade(DEFFENSIVE_TO_GRABBED);
		} else if(anim.IsPlaying(ATTACK)) {
			anim.CrossFade(DEFFENSIVE_TO_GRABBED);
		} else {
			anim.CrossFade(PASSIVE_TO_GRABBED);
		}
    }

	public void releasePlant() {
		supposedToMove = false;
		if (anim == null) {
			anim = animation;
		}
		anim.CrossFade(GRABBED_TO_PASSIVE);
	}

	/// <summary>
	/// Down and Still are handled the same way. If an upward animation is playing, it blends back
	/// to the grabbed pose, whose end callback resumes the grabbed/down loop. Up blends to
	/// GRABBED_TO_MOVING_UP, whose end callback starts MOVING_UP.
	/// </summary>
	public void moveDir(TileMovement.Direction dir) {
		if (anim == null) {
			anim = animation;
		}
		switch (dir) {
			case TileMovement.Direction.Down:
			case TileMovement.Direction.Still:
				if(anim.IsPlaying(MOVING_UP) || anim.IsPlaying(GRABBED_TO_MOVING_UP)) {
					anim.CrossFade(MOVING_UP_TO_GRABBED);
				} else {
					anim.CrossFade(GRABBED_ANDOR_MOVING_DOWN);
				}
			break;
			case TileMovement.Direction.Up:
				anim.CrossFade(GRABBED_TO_MOVING_UP);
			break;
		}
    }


	/**
	 * Plant type functions below
	 */


    public void playDamage() {
		if (anim == null) {
			anim = animation;
		}
        anim.Play(DAMAGE);
        tileSound.playSound(tileSound.damage);
    }

    public void startDefend() {
        if (anim == null) {
            anim = animation;
        }

        if (tileSound != null) {
            tileSound.playSound(tileSound.passiveToDefensive);
        }

        anim.Play(PASSIVE_TO_DEFENSIVE);
    }

    public void startPassive() {
		if (anim == null) {
			anim = animation;
		}
        anim.Play(PASSIVE);
    }


    public void forceAnimation(string animationString) {
		if (anim == null) {
			anim = animation;
		}
		anim.Play(animationString);
    }

    /// <summary>
    /// isSet is static and never reset here, so only the first call across all instances adds
    /// events. Later calls add nothing, which keeps each event from being added twice.
    /// </summary>
    private void setupAnimationEvents() {
		if (!isSet) {
			isSet = true;
            // Fires just after spawn starts and calls startSpawning to play the spawn sound.
            customAnimationEvent(0.01f, SPAWN, "startSpawning");
			setupAnimationEnd(ATTACK, "OnAttackDoneEvent");
			setupAnimationEnd(MOVING_UP_TO_GRABBED, "OnMovingUpToGrabbedComplete");
			setupAnimationEnd(GRABBED_TO_MOVING_UP, "OnGrabbedToMoveUpComplete");
			setupAnimationReversedEnd(GRABBED_TO_PASSIVE, "OnGrabbedTransitionDoneEvent");
			setupAnimationEnd(PASSIVE_TO_GRABBED, "onPassiveToGrabbedTransitionDoneEvent");
			setupAnimationEnd(DEFFENSIVE_TO_GRABBED, "onDeffenciveToGrabbedTransitionDoneEvent");
            setupAnimationEnd(DAMAGE, "OnDamageDoneEvent");
			setupAnimationEnd(PASSIVE_TO_DEFENSIVE, "OnPassiveToDefensiveDoneEvent");
			setupAnimationEnd(SPAWN, "OnSpawnDoneEvent");
		}
    }

    /// <summary>
    /// Adds an event to the named clip at the given time. When it fires, the method named by
    /// functionName is called on this object.
    /// </summary>
    private void customAnimationEvent(float time, string targetAnimationName, string functionName) {
		AnimationClip clip = anim.GetClip(targetAnimationName);
        AnimationEvent evt;
        evt = new AnimationEvent();
        evt.time = time;
        evt.functionName = functionName;
		clip.AddEvent(evt);
    }

    private void setupAnimationEnd(string targetAnimationName, string functionName) {
		AnimationClip clip = anim.GetClip(targetAnimationName);
        AnimationEvent evt;
        evt = new AnimationEvent();
		// Timed at the clip's full length, so the callback fires when playback reaches the end.
		evt.time = clip.length;
        evt.functionName = functionName;
		clip.AddEvent(evt);
    }

	private void setupAnimationReversedEnd(string targetAnimationName, string functionName) {
		AnimationClip clip = anim.GetClip(targetAnimationName);
		AnimationEvent evt;
		evt = new AnimationEvent();
		evt.time = 0.1f;
		evt.functionName = functionName;
		clip.AddEvent(evt);
	}


    /**
     * Plays the death animation and returns its length
     **/
	public float playDeath() {
		anim.Play(DEATH);
        tileSound.playSound(tileSound.death);
		// Returns the clip length at speed 1, which the caller can use to wait for the animation
		// to finish.
		return anim.GetClip(DEATH).length;
	}

	/**
	 * Callback method on an animation done
	 **/
	private void OnSpawnDoneEvent() {
		// When spawn ends, the plant settles into its passive loop.
		anim.Play(PASSIVE);
    }

	/**
	 * Callback method on an animation done
	 **/
	private void OnPassiveToDefensiveDoneEvent() {
		if (anim == null) {
			anim = animation;
		}
		anim.Play(DEFENSIVE);
	}

	/**
	  * Callback method on an animation done
	  **/
	private void OnAttackDoneEvent() {
		if (anim == null) {
			anim = animation;
		}
		anim.Play(DEFENSIVE);
    }

    /**
     * Callback method on an animation done
     **/
	private void OnDamageDoneEvent() {
		if (anim == null) {
			anim = animation;
		}
		anim.Play(DEFENSIVE);
    }

    /**
	  * Change speed
	  **/
	public void playAttack(float speed = 1) {
		if (anim == null) {
			anim = animation;
		}
		// Speed scales the playback time. For example, speed 2 plays a 1 s clip in 0.5 s, and the
		// end event still fires at the clip's end. The value stays on the clip until it is set
		// again.
		anim[ATTACK].speed = speed;
        anim.Play(ATTACK);
        tileSound.playSound(tileSound.attack);
	}

    private void startSpawning() {
        tileSound.playSound(tileSound.spawn);
    }

	// grab
	// CALLBACK
	public void OnGrabbedTransitionDoneEvent() {
		if (anim == null) {
			anim = animation;
		}
		// EnemyNeighbourExists on PlantBehaviour decides whether the plant returns to DEFENSIVE or
		// to PASSIVE after being released.
		if (behaviour.EnemyNeighbourExists) {
			// if enemies are in proximity, always play defensive (even if player picks up)
			anim.CrossFade(DEFENSIVE);
		} else {
			// if enemies are not in proximity, play passive
			anim.Play(PASSIVE);
		}
	}

	// grab from passive
	// CALLBACK
	public void onPassiveToGrabbedTransitionDoneEvent() {
		if (anim == null) {
			anim = animation;
		}
		// False here means releasePlant ran during the transition. No grabbed loop is started, so
		// the release blend is not overridden.
		if (supposedToMove) {
			anim.Play(GRABBED_ANDOR_MOVING_DOWN);
		}
	}

	// grab from defensive
	// CALLBACK
	public void onDeffenciveToGrabbedTransitionDoneEvent() {
		if (anim == null) {
			anim = animation;
		}
		if (supposedToMove) {
			anim.Play(GRABBED_ANDOR_MOVING_DOWN);
		}
	}

	// grabbed up
	// CALLBACK
	public void OnGrabbedToMoveUpComplete() {
		if (anim == null) {
			anim = animation;
		}
		if (supposedToMove) {
			anim.Play(MOVING_UP);
		}
	}

	// grabbed down
	// CALLBACK
	public void OnMovingUpToGrabbedComplete() {
		if (anim == null) {
			anim = animation;
		}
		if (supposedToMove) {
			anim.Play(GRABBED_ANDOR_MOVING_DOWN);
		}
	}
}
