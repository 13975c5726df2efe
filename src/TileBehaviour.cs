using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the behaviour that a tile has for its type.
/// </summary>
public abstract class TileBehaviour : Attackable
{
    /// <summary>
    /// The neighbours' types, refreshed by each behaviour's own look-around loop.
    /// </summary>
    internal List<TileType> internalNeighbourTypes = new List<TileType>();

    public abstract void reciveFlow(float value);
    public abstract void resetFlow();

    public bool hasNeighbour(TileType type)
    {
        return internalNeighbourTypes.Contains(type);
    }

    public void deleteBehaviour()
    {
        Destroy(this);
    }
}
