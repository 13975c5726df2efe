using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// A plant tile: watches its neighbours, defends against and attacks machines beside it, heals
/// itself, takes over lower neutral tiles and, at death, turns into its attacker's type.
/// Attack damage and healing both scale with the plant's outgoing flow.
/// </summary>
[Serializable]
public class PlantBehaviour : TileBehaviour
{
    public PlantAnimationSetup plantAnimation;
    public FlowObject flowObject;

    private bool enemyNeighbourExists = false;
    private TileType attackerType = TileType.Machine;

    /// <summary>
    /// True while a machine stands next to this plant, as of the last look around.
    /// </summary>
    public bool EnemyNeighbourExists
    {
        get { return enemyNeighbourExists; }
    }

    public override void init(TileScript ts)
    {
        base.init(ts);

        plantAnimation = tileScript.model.GetComponent<PlantAnimationSetup>();
        flowObject = new FlowObject(tileScript);
    }

    void Start()
    {
        plantAnimation.playSpawn();
        StartCoroutine(lookForHostilesCoroutine());
        StartCoroutine(attackCoroutine());
        StartCoroutine(healCoroutine());
    }

    private float outgoingFlow
    {
        get { return flowObject.getOutgoingFlow(); }
    }

    private IEnumerator lookForHostilesCoroutine()
    {
        while (Application.isPlaying && !isDead)
        {
            yield return new WaitForSeconds(GameController.LOOK_FOR_HOSTILES_COOLDOWN);

            bool tempEnemy = false;
            internalNeighbourTypes.Clear();
            foreach (TileScript n in tileScript.neighbors)
            {
                internalNeighbourTypes.Add(n.currentType);

                if (n.currentType == TileType.Machine)
                {
                    tempEnemy = true;
                }
                else if (n.currentType == TileType.Neutral && n.bufferedHeight < tileScript.bufferedHeight)
                {
                    // NeutralBehaviour answers with startTakeover on this plant.
                    n.currentBehaviour.receiveAttack(tileScript, GameController.DAMAGE_MULTIPLAYER * outgoingFlow);
                }
            }

            if (tempEnemy != enemyNeighbourExists)
            {
                enemyNeighbourExists = tempEnemy;
                if (enemyNeighbourExists)
                {
                    plantAnimation.startDefend();
                }
                else
                {
                    plantAnimation.startPassive();
                }
            }
        }
    }

    public override void startTakeover(TileScript tileToTakeover)
    {
        StartCoroutine(takeoverCoroutine(tileToTakeover));
    }

    private IEnumerator takeoverCoroutine(TileScript tileToTakeover)
    {
        yield return new WaitForSeconds(GameController.PLANT_TAKEOVER_DELAY);

        // The tile may have been taken by a machine, or this plant may have died, meanwhile.
        if (isDead || tileToTakeover == null || tileToTakeover.currentType != TileType.Neutral)
        {
            yield break;
        }

        tileToTakeover.changeType(TileType.Plant);
        TileController.updateFlow(true);
    }

    private IEnumerator attackCoroutine()
    {
        while (Application.isPlaying && !isDead)
        {
            yield return new WaitForSeconds(GameController.ATTACK_COOLDOWN_FOR_PLANTS);

            TileScript target = null;
            foreach (TileScript n in tileScript.neighbors)
            {
                if (n.currentType == TileType.Machine && !n.currentBehaviour.isDead)
                {
                    target = n;
                    break;
                }
            }

            if (target == null)
            {
                continue;
            }

            float outgoing = outgoingFlow;
            // At the minimum flow the clip plays at normal speed, faster with more flow.
            float speed = Mathf.Clamp(outgoing, GameController.MIN_CROP_FLOW_ATTACKSPEED, GameController.MAX_CROP_FLOW_ATTACKSPEED)
                / GameController.MIN_CROP_FLOW_ATTACKSPEED;
            plantAnimation.playAttack(speed);
            target.currentBehaviour.receiveAttack(tileScript, GameController.DAMAGE_MULTIPLAYER * outgoing);
        }
    }

    private IEnumerator healCoroutine()
    {
        while (Application.isPlaying && !isDead)
        {
            yield return new WaitForSeconds(GameController.HEAL_COOLDOWN);
            receiveHeal(GameController.HEALING_MULTIPLYER * outgoingFlow);
        }
    }

    public override void reciveFlow(float value)
    {
        flowObject.addIncomingFlow(value);
    }

    public override void resetFlow()
    {
        flowObject.resetIncomingFlow();
    }

    internal override void onAttackReceived(TileScript attacker)
    {
        plantAnimation.playDamage();
    }

    internal override void onDeath(TileScript attacker)
    {
        // Stops looking, attacking, healing and any pending takeover.
        StopAllCoroutines();
        // The type is kept now, as the attacker may itself change before the death clip ends.
        attackerType = attacker != null ? attacker.currentType : TileType.Machine;
        _isDead = true;
        StartCoroutine(deathCoroutine());
    }

    public IEnumerator deathCoroutine()
    {
        yield return new WaitForSeconds(plantAnimation.playDeath());

        tileScript.changeType(attackerType);

        InputController.didIWinNow();
        TileController.updateFlow(true);
    }
}
