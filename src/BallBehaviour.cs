/*
 * Behaviour for a ball tile that destroys its own tile on Start and throws whenever flow or an
 * attack reaches it, so callers must never route either to a ball.
 */
using System;
using UnityEngine;


[Serializable]
public class BallBehaviour : TileBehaviour
{
    public void Start()
    {
        tileScript.destroyTile();
    }

    public void Update()
    {
    }

    internal override void onDeath(TileScript attacker)
    {
    }

    public override void reciveFlow(float value)
    {
        throw new NotImplementedException("reciveFlow() DONT SEND FLOW TO A BALL");
    }

    public override void resetFlow()
    {
        throw new NotImplementedException("resetFlow(): DONT SEND FLOW TO A BALL");
    }

    internal override void onAttackReceived(TileScript attacker)
    {
        throw new NotImplementedException("DONT ATTACK A BALL");
    }
}
