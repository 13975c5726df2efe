using UnityEngine;

/// <summary>
/// The flow of one plant. Its own flow grows with the plant's height; TileController.updateFlow
/// fills its incoming flow and hands its outgoing flow on to getTarget().
/// </summary>
public class FlowObject {

	/// <summary>
	/// Set by a tornado: while set, all of the flow goes to this tile.
	/// </summary>
	public TileScript overrideTile;

	private TileScript tile;
	private float incomingFlow = 0;

	public FlowObject(TileScript tile){
		this.tile = tile;
	}

	public float getIncomingFlow(){
		return incomingFlow;
	}

	/// <summary>
	/// FLOW_LIMITS[0] at MIN_TILEHEIGHT, rising linearly to FLOW_LIMITS[1] at MAX_TILEHEIGHT.
	/// </summary>
	public float getOwnFlow(){
		float t = (tile.bufferedHeight - GameController.MIN_TILEHEIGHT) / (GameController.MAX_TILEHEIGHT - GameController.MIN_TILEHEIGHT);
		return GameController.FLOW_LIMITS[0] + (GameController.FLOW_LIMITS[1] - GameController.FLOW_LIMITS[0]) * t;
	}

	public float getOutgoingFlow(){
		return getOwnFlow() + incomingFlow;
	}

	/// <summary>
	/// The tile the outgoing flow goes to: the override tile, else the lowest neighbouring plant
	/// lower than this one; null means the sky.
	/// </summary>
	public TileScript getTarget(){
		if (overrideTile != null)
			return overrideTile;

		TileScript lowest = null;
		foreach (TileScript n in tile.neighbors){
			if (n.currentType != TileType.Plant || n.bufferedHeight >= tile.bufferedHeight)
				continue;
			if (lowest == null || n.bufferedHeight < lowest.bufferedHeight)
				lowest = n;
		}
		return lowest;
	}

	internal void resetIncomingFlow(){
		incomingFlow = 0;
	}

	internal void addIncomingFlow(float value){
		incomingFlow += value;
	}
}
