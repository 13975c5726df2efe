using System;
using UnityEngine;

/// <summary>
/// The Special type: nothing takes it over and flow passes it by, so every override does nothing.
/// </summary>
[Serializable]
public class SpecialTile : TileBehaviour
{
    public override void reciveFlow(float value)
    {
    }

    public override void resetFlow()
    {
    }

    internal override void onAttackReceived(TileScript attacker)
    {
    }

    internal override void onDeath(TileScript attacker)
    {
    }
}
