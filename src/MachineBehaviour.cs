/*
 * Runs a machine tile as a coroutine state machine that seeks out, levels with, faces, and then
 * attacks or converts a neighbouring tile. lookForTargetCoroutine periodically picks the neighbour
 * closest in height that is neither Machine nor Special, and a new target sends the state to Move.
 * idleCoroutine then checks facing, then height, then the target's type, and switches to Rotate,
 * Move or Attack, or starts converting a Neutral tile. changeState starts one coroutine per state,
 * and each state loop exits once currentState moves on. With no enemies the machine hibernates,
 * and tornado flow or attacks drain its health until it dies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;
using System.Collections;
using Debug = UnityEngine.Debug;

[Serializable]
public class MachineBehaviour : TileBehaviour
{

    /// <summary>
    /// Accumulates tornado flow from reciveFlow until resetFlow; Update turns it into damage every
    /// frame.
    /// </summary>
    private float flow = 0f;
    private enum States { Idle, Move, Attack, Takeover, Rotate, Spawn, Die, hybernate };

    public MachineAnimationSetup machineAnimation;
    private TileScript currentTarget = null;
    private MachineBehaviour.States currentState = States.Idle;

    /// <summary>
    /// While true, lookForTargetCoroutine keeps the current target even if a closer one appears; it
    /// is set during rotation, height steps, attack and takeover.
    /// </summary>
    private bool lockTarget = false;
    private bool isHybernate = false;
    /// <summary>
    /// Written by each target scan and polled by hybernateRoutine to know when to wake.
    /// </summary>
    private bool hasEnemy = false;
    private GameObject superPassivePrefab;
    private GameObject smoke;
    private bool sendSmoke;
    private Renderer[] renderers;
    private FlameThrower flameThrower;
    private GameObject tinyExplosion;
    private GameObject machineDiesExplosion;
    /// <summary>
    /// Stored by onDeath so that deathCoroutine can give the tile the attacker's type.
    /// </summary>
    private TileScript attacker;

    public float getFlow()
    {
        return flow;
    }

    public override void updateTileColor()
    {
        if (columnMat == null)
        {
            return;
        }

        float percent = _health / GameController.MAX_HEALTH;
        // Same blend as the base class, but toward green as health falls.
        columnMat.color = _initTileColor * percent + Color.green * (1f - percent);
    }

    public override void init(TileScript ts)
    {
        // Base init must run first, because it sets tileScript and the column material used below.
        base.init(ts);

        machineAnimation = tileScript.model.gameObject.AddComponent<MachineAnimationSetup>();
        flameThrower = gameObject.GetComponentInChildren<FlameThrower>();
        tinyExplosion = Resources.Load("TinyExplosion") as GameObject;
        machineDiesExplosion = Resources.Load("machineDiesDetonator") as GameObject;
        superPassivePrefab = Resources.Load("superPassiveMachine") as GameObject;

        if (superPassivePrefab == null)
        {
            Debug.LogError("Could not load 'superPassiveMachine'");
        }

        smoke = Resources.Load("MachineWinSmoke") as GameObject;

        renderers = tileScript.model.gameObject.GetComponentsInChildren<Renderer>();
    }

	void Start () 
	{
        // Relies on init having set machineAnimation. Target search and idling begin only after
        // four seconds, and never if the machine died in the meantime.
        StartCoroutine(delayedSetup(4f));
	    machineAnimation.startAnimations();
	}

    void Update()
    {
        if (flow > 0)
        {
            // Damage per second is TORNADO_POWER times flow; the attacker is null, which
            // deathCoroutine maps to a Plant tile.
            receiveAttack(null, GameController.TORNADO_POWER*flow*Time.deltaTime);
        }

        if(InputController.youLostThegame && !sendSmoke)
        {
            sendSmoke = true;
            StartCoroutine(smokeOnWinCoroutine());
        }
    }

    private IEnumerator delayedSetup(float time)
    {
        yield return new WaitForSeconds(time);
        if (isDead)
        {
            yield break;
        }

        StartCoroutine(lookForTargetCoroutine());
        // idleCoroutine is started directly because currentState already starts as Idle, and
        // changeState ignores a change to the current state.
        StartCoroutine(idleCoroutine());
    }

    /// <summary>
    /// Refuses any change while dead, any change to the current state, and any change during
    /// hibernation unless exitHybernate is set. Otherwise it starts the new state's coroutine, and
    /// the old loop exits on its next check.
    /// </summary>
    private void changeState(States state, bool exitHybernate = false)
    {
        if (isDead)
        {
            Debug.Log("cannot change state while dead! trying to change to: "+state);
            return;
        }

        if (state == currentState)
        {
            return;
        }

        if (isHybernate && !exitHybernate)
        {
            return;
        }

        currentState = state;

        switch (currentState)
        {
            case States.Idle:
                StartCoroutine(idleCoroutine());
                break;
            case States.Move:
                StartCoroutine(moveCoroutine());
                break;
            case States.Attack:
                StartCoroutine(attackCoroutine());
                break;
            case States.Takeover:
                StartCoroutine(takeoverCoroutine());
                break;
            case States.Rotate:
                StartCoroutine(rotateRoutine());
                break;
            case States.hybernate:
                StartCoroutine(hybernateRoutine());
                break;
            case States.Die:
                onDeath(null);
                break;
            default:
                Debug.LogWarning("State found but not implemented: " + currentState);
                break;
        }
    }

    private IEnumerator rotateRoutine()
    {
        lockTarget = true;

        Vector3 tempPos = currentTarget.transform.position;
        // The target point is flattened to the model's own height, so the machine turns only about
        // the vertical axis.
        Vector3 targetPos = new Vector3(tempPos.x, tileScript.model.transform.position.y, tempPos.z);

        Quaternion rotation = Quaternion.LookRotation(targetPos - tileScript.model.transform.position);

        while (Quaternion.Angle(tileScript.model.transform.rotation, rotation) > GameController.MACHINE_ROTATION_TOLORANCE)
        {
            tempPos = currentTarget.transform.position;
            targetPos = new Vector3(tempPos.x, tileScript.model.transform.position.y, tempPos.z);

            rotation = Quaternion.LookRotation(targetPos - tileScript.model.transform.position);
            // Each step covers deltaTime times ROTATE_SMOOTH of the remaining angle, so the turn
            // slows as it closes and ends within MACHINE_ROTATION_TOLORANCE.
            tileScript.model.transform.rotation = Quaternion.Lerp(tileScript.model.transform.rotation, rotation, Time.deltaTime * GameController.ROTATE_SMOOTH);
            yield return new WaitForSeconds(Time.deltaTime);
        }

        rotateObject = true;
        lockTarget = false;

        changeState(States.Idle);
    }

    private IEnumerator hybernateRoutine()
    {
        // Set first, so changeState ignores all other requests until this routine clears it.
        isHybernate = true;

        yield return new WaitForSeconds(2f);
        Vector3 tempPos = tileScript.model.transform.position + Vector3.forward*10;
        Quaternion rotation = Quaternion.LookRotation(tempPos - tileScript.model.transform.position);

        while (Quaternion.Angle(tileScript.model.transform.rotation, rotation) > GameController.MACHINE_ROTATION_TOLORANCE)
        {
            rotation = Quaternion.LookRotation(tempPos - tileScript.model.transform.position);
            tileScript.model.transform.rotation = Quaternion.Lerp(tileScript.model.transform.rotation, rotation, Time.deltaTime * GameController.ROTATE_SMOOTH);
            yield return new WaitForSeconds(Time.deltaTime);
        }

        machineAnimation.enterHybernate();
        yield return new WaitForSeconds(3f);

        // While dormant, the model is hidden and replaced by the superPassive prefab at the same
        // pose.
        setModelVisibility(false);

        GameObject superPassive = Instantiate(superPassivePrefab, tileScript.model.position, tileScript.model.rotation) as GameObject;
        superPassive.isStatic = true;

        // Polls once a second. changeState is blocked meanwhile, so hasEnemy from the target scan
        // is what ends the wait.
        while (currentState == States.hybernate && Application.isPlaying)
        {
            if (hasEnemy)
            {
                break;
            }

            yield return new WaitForSeconds(1f);
        }

        Destroy(superPassive);
        setModelVisibility(true);
        machineAnimation.exitHybernate();
        yield return new WaitForSeconds(2f);
        // The flag is cleared only after the wake-up animation has had two seconds.
        isHybernate = false;
        changeState(States.Idle, true);
    }

    public override void startTakeover(TileScript tileToTakeover)
    {
        // Reached when a Neutral target answers an attack. A mismatched tile is logged, but the
        // takeover still starts on currentTarget.
        if(tileToTakeover != currentTarget)
        {
            Debug.LogError("Wrong tile");
        }
        changeState(States.Takeover);
    }

    private IEnumerator moveCoroutine()
    {
        while (currentState == States.Move && Application.isPlaying && !isHybernate && !isDead)
        {
            if (currentTarget != null)
            {
                // A positive dist means the target stands higher, so the move-up animation plays;
                // the height itself changes in moveUpTrigger and moveDownTrigger.
                float dist = currentTarget.bufferedHeight - tileScript.bufferedHeight;

                if (Mathf.Abs(dist) > GameController.MACHINE_LEVEL_TOLERANCE)
                {
                    lockTarget = true;
                    if (Mathf.Sign(dist) == 1)
                    {
                        machineAnimation.doMoveUp();
                    }
                    else
                    {
                        machineAnimation.doMoveDown();
                    }

                    // The target stays locked for each 0.75 s step, so a rescan cannot switch
                    // targets mid-step.
                    yield return new WaitForSeconds(0.75f);

                    lockTarget = false;

                }
                else
                {
                    if (currentState == States.Move && !isDead)
                    {
                        // Once within MACHINE_LEVEL_TOLERANCE the machine returns to Idle, which
                        // decides what to do next.
                        onLeveledWithTarget();
                    }
                }

            }
            else
            {
                if (!isHybernate)
                {
                    changeState(States.Idle);
                }
            }
            yield return null;
        }
    }

    private IEnumerator takeoverCoroutine()
    {
        lockTarget = true;
        machineAnimation.startTakeover();
        // The target tile becomes a Machine, and its new behaviour copies this machine's facing
        // and plays its spawn animation, hidden for 0.63 s.
        currentTarget.changeType(TileType.Machine);
        MachineBehaviour behaviour = currentTarget.currentBehaviour as MachineBehaviour;
        behaviour.justSpawned(this);

        // After four seconds the lock lifts; the converted tile is now a Machine, so the next scan
        // picks another target and moves the state on.
        yield return new WaitForSeconds(4f);
        if (isDead)
        {
            yield break;
        }

        lockTarget = false;
    }

    public void justSpawned(MachineBehaviour myParent)
    {
        machineAnimation.playSpawn();
        tileScript.model.transform.rotation = myParent.tileScript.model.transform.rotation;

        setModelVisibility(false);
        StartCoroutine(enableVisibility(0.63f));
    }

    public void setModelVisibility(bool state)
    {
        foreach (Renderer item in renderers)
        {
            item.enabled = state;
        }
    }

    private IEnumerator enableVisibility(float delay)
    {
        yield return new WaitForSeconds(delay);
        setModelVisibility(true);
    }

    private IEnumerator idleCoroutine()
    {
        // Every two seconds the checks run in a fixed order: facing, then height, then type. This
        // way an attack happens only when the machine is aimed and level.
        while (currentState == States.Idle && Application.isPlaying && !isDead)
        {
            if (currentTarget != null)
            {
                Vector3 tempPos = currentTarget.transform.position;
                Vector3 targetPos = new Vector3(tempPos.x, tileScript.model.transform.position.y, tempPos.z);

                Quaternion rotation = Quaternion.LookRotation(targetPos - tileScript.model.transform.position);

                if (Quaternion.Angle(tileScript.model.transform.rotation, rotation) > GameController.MACHINE_ROTATION_TOLORANCE)
                {
                    changeState(States.Rotate);
                    break;
                }

                if (Mathf.Abs(currentTarget.bufferedHeight - tileScript.bufferedHeight) > GameController.MACHINE_LEVEL_TOLERANCE)
                {
                    changeState(States.Move);
                    break;
                }

                switch (currentTarget.currentType)
                {
                    case TileType.Neutral:
                        // Attacking a Neutral tile deals no damage; NeutralBehaviour answers by
                        // calling startTakeover on this machine.
                        currentTarget.currentBehaviour.receiveAttack(tileScript, 10);
                        break;
                    case TileType.Plant:
                        changeState(States.Attack);
                        break;
                    case TileType.Machine:
                        //Nothing happens. Away from enemies!
                        break;
                    case TileType.Special:
                        //nothing happens here either.
                        break;
                    default:
                        Debug.LogWarning("Type found, but not implemented: " + currentTarget.currentType);
                        break;
                }
            }

            yield return new WaitForSeconds(2f);
        }
    }

    /// <summary>
    /// Called with an animation event's name. Damage is applied here, timed to the animation,
    /// rather than in attackCoroutine, and targets already turned into Machines are skipped.
    /// </summary>
    public void onAttackEventTrigger(string animation)
    {
        if (isDead)
        {
            return;
        }

        if(currentTarget == null)
        {
            return;
        }

        if(currentTarget.currentType == TileType.Machine)
        {
            return;
        }

        switch (animation)
        {
            case "attackFlame":
                spawnFire();
                currentTarget.currentBehaviour.receiveAttack(tileScript, GameController.MACHINE_ATTACK_DAMAGE_FLAME);
                break;
            case "attackToAggressive":
                // The explosion appears one unit above the target's model after a one-second delay
                // and is destroyed four seconds later.
                StartCoroutine(spawnExplosion(tinyExplosion, currentTarget.model.transform.position + Vector3.up));
                currentTarget.currentBehaviour.receiveAttack(tileScript, GameController.MACHINE_ATTACK_DAMAGE_SHOOT);
                break;

            default:
                Debug.LogWarning("Unknown attack animation: " + animation);
                break;
        }
    }

    private IEnumerator spawnExplosion(GameObject obj, Vector3 pos)
    {
        yield return new WaitForSeconds(1f);
        GameObject explosion = Instantiate(obj) as GameObject;
        explosion.transform.position = pos;
        StartCoroutine(destroyExplosionObject(explosion));
    }

    private IEnumerator destroyExplosionObject(GameObject obj)
    {
        yield return new WaitForSeconds(4f);
        Destroy(obj);
    }

    private void spawnFire()
    {
        flameThrower.activate(GameController.FLAMETHROWER_EMIT_TIME);
    }

    private IEnumerator attackCoroutine()
    {
        lockTarget = true;

        // Each pass plays one attack animation and waits ATTACK_COOLDOWN_FOR_MACHINE. The loop
        // returns to Idle if the target has become a Machine, is gone, or has left the height
        // tolerance.
        while (currentState == States.Attack && Application.isPlaying && !isDead)
        {
            if (currentTarget.currentType == TileType.Machine)
            {
                changeState(States.Idle);
                break;
            }

            machineAnimation.doAttack();
            yield return new WaitForSeconds(GameController.ATTACK_COOLDOWN_FOR_MACHINE);

            if (_isDead)
            {
                yield break;
            }

            if (currentTarget == null)
            {
                Debug.LogWarning("Warning: currentTarget is null in attackCoroutine for machines, " + gameObject.name);
                changeState(States.Idle);
                break;
            }

            if (Mathf.Abs(currentTarget.bufferedHeight - tileScript.bufferedHeight) > GameController.MACHINE_LEVEL_TOLERANCE)
            {
                changeState(States.Idle);
                break;
            }
        }

        lockTarget = false;
    }

    private void onLeveledWithTarget()
    {
        if (isDead)
        {
            return;
        }
        changeState(States.Idle);
    }

    private IEnumerator lookForTargetCoroutine()
    {

        bool tempHasEnemy = false;
        while (Application.isPlaying && !isDead)
        {
            yield return new WaitForSeconds(GameController.LOOK_FOR_TARGETS_TIMER);

            // Checked at the start of each scan; health below zero sends the machine to Die.
            if(_health < 0)
            {
                changeState(States.Die);
                break;
            }

            tempHasEnemy = false;
            // internalNeighbourTypes is rebuilt from all neighbours on each scan, Machines
            // included.
            internalNeighbourTypes.Clear();
            TileScript newTarget = null;
            float dist = float.MaxValue;
            foreach (TileScript n in tileScript.neighbors)
            {
                internalNeighbourTypes.Add(n.currentType);

                if(n.currentType == TileType.Machine)
                {
                    continue;
                }

                float tempDist = n.bufferedHeight - tileScript.bufferedHeight;

                // Keeps the qualifying neighbour with the smallest absolute height difference;
                // with differences +3 and -1, the -1 neighbour wins. The first qualifying
                // neighbour always beats float.MaxValue, so any such neighbour sets tempHasEnemy.
                if (Mathf.Abs(tempDist) < Mathf.Abs(dist))
                {
                    if (n.currentType == TileType.Machine || n.currentType == TileType.Special)
                    {
                        continue;
                    }

                    tempHasEnemy = true;
                    tempDist = n.bufferedHeight - tileScript.bufferedHeight;

                    if (Mathf.Abs(tempDist) < Mathf.Abs(dist))
                    {
                        dist = tempDist;
                        newTarget = n;
                    }
                }
            }

            // Losing the target entirely (null) also counts as a change and triggers Move, but
            // only when the target is not locked and the machine is not hibernating.
            if (newTarget != currentTarget && !lockTarget && !isHybernate)
            {
                currentTarget = newTarget;
                onTargetChange();
            }

            // When no neighbour is neither Machine nor Special, the machine goes into hibernation.
            if(!tempHasEnemy && !isHybernate)
            {
                changeState(States.hybernate);
            }

            // Updated last, so hybernateRoutine sees the result of this scan.
            hasEnemy = tempHasEnemy;
        }
    }

    private void onTargetChange()
    {
        if (_isDead)
        {
            return;
        }

        changeState(States.Move);
    }

    public override void reciveFlow(float value)
    {
        flow += value;
    }

    public override void resetFlow()
    {
        flow = 0;
    }

    internal override void onAttackReceived(TileScript attacker)
    {
    }

    internal override void onDeath(TileScript attacker)
    {
        // StopAllCoroutines ends every state loop; once _isDead is set, changeState and the event
        // handlers return early.
        lockTarget = true;
        StopAllCoroutines();
        machineAnimation.OnDie();
        this.attacker = attacker;
        _isDead = true;
    }

    /// <summary>
    /// Plays the explosion, waits two seconds, then gives the tile the attacker's type (or Plant
    /// when there was none) and runs the win check and the flow update.
    /// </summary>
    public IEnumerator deathCoroutine()
    {
        //play anim
        StartCoroutine(spawnExplosion(machineDiesExplosion, tileScript.model.transform.position));
        yield return new WaitForSeconds(2f);

        //set correct color
        if(attacker != null)
        {
            tileScript.changeType(attacker.currentType);
        }
        else
        {
            tileScript.changeType(TileType.Plant);
        }
        

        //remove from controller
        InputController.didIWinNow();
        TileController.updateFlow(true);
    }

    internal void moveUpTrigger()
    {
        if (_isDead)
        {
            return;
        }

        if (currentTarget == null)
        {
            return;
        }

        float dist = currentTarget.bufferedHeight - tileScript.bufferedHeight;
        // The step is deltaTime times 10, about 0.17 units per call at 60 frames per second. When
        // the remaining gap is no larger than that, the height snaps to the target's so it never
        // overshoots.
        float maxMove = Time.deltaTime*0.5f*2f*10f;

        if (maxMove < Mathf.Abs(dist))
        {
            tileScript.tileHeight += maxMove;
        }
        else
        {
            tileScript.tileHeight = currentTarget.bufferedHeight;
        }
    }

    internal void moveDownTrigger()
    {
        if (_isDead)
        {
            return;
        }

        if (currentTarget == null)
        {
            return;
        }

        float dist = currentTarget.bufferedHeight - tileScript.bufferedHeight;
        // Mirrors moveUpTrigger: it steps down by the same amount and snaps at the end.
        float maxMove = Time.deltaTime*0.5f*2f*10f;

        if (maxMove < Mathf.Abs(dist))
        {
            tileScript.tileHeight -= maxMove;
        }
        else
        {
            tileScript.tileHeight = currentTarget.bufferedHeight;
        }
    }

    public IEnumerator smokeOnWinCoroutine()
    {
        // A random 0.2 to 1.2 s delay staggers the smoke across machines. The field is replaced by
        // the spawned instance, which is destroyed after eight seconds.
        yield return new WaitForSeconds(UnityEngine.Random.Range(0.2f, 1.2f));
        smoke = Instantiate(smoke) as GameObject;
        smoke.transform.position = tileScript.model.transform.position;
        yield return new WaitForSeconds(8f);
        Destroy(smoke);
    }
}
