/*
 * Neutral tiles take no damage. The first attack locks the tile and asks the attacker's behaviour
 * to take it over; later attacks are ignored.
 */
using System;
using UnityEngine;

[Serializable]
public class NeutralBehaviour : TileBehaviour
{
    private bool isLocked;
    public override void reciveFlow(float value)
    {
    }

    internal override void onDeath(TileScript attacker)
    {
    }

    public override void resetFlow()
    {
    }

    public override void receiveAttack(TileScript attacker, float value)
    {
        if(isLocked)
        {
            return;
        }

        isLocked = true;
        attacker.currentBehaviour.startTakeover(tileScript);
    }

    internal override void onAttackReceived(TileScript attacker)
    {
    }
}
