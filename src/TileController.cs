using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Holds the board: its tiles, their count per type, their links to their grid neighbours, and
/// the flow between the plants.
/// </summary>
public class TileController : MonoBehaviour {

	/// <summary>
	/// Hex radius in hundredths of a world unit, so a cell's radius is one world unit.
	/// </summary>
	private const int CELL_RADIUS = 100;
	private const int NUM_DIRECTIONS = 6;

	private static TileController instance;
	private static HexGridCell cellMetrics = new HexGridCell(CELL_RADIUS);

	public static bool isEditMode = false;

	public List<TileScript> tiles = new List<TileScript>();
	public Dictionary<TileType, int> tileCount = newTileCount();

	// Set by the scene; SetRoot and SetRootHeight align to them.
	public Transform rootTransform;
	public Transform heightTransform;

	private bool flowDirty = false;
	private float _skyFlow = 0;

	/// <summary>
	/// The flow that the plants send to the sky; Cloud charges from it.
	/// </summary>
	public float skyFlow {
		get { return _skyFlow; }
	}

	private static Dictionary<TileType, int> newTileCount(){
		Dictionary<TileType, int> count = new Dictionary<TileType, int>();
		foreach (TileType tt in Enum.GetValues(typeof(TileType))){
			count[tt] = 0;
		}
		return count;
	}

	public static TileController getInstance(bool create = true){
		if (instance == null){
			instance = FindObjectOfType(typeof(TileController)) as TileController;
		}
		if (instance == null && create){
			instance = new GameObject("TileController").AddComponent<TileController>();
		}
		return instance;
	}

	void LateUpdate(){
		if (flowDirty){
			recomputeFlow();
		}
	}

	public void addTile(TileScript ts){
		tiles.Add(ts);
		tileCount[ts.currentType]++;

		cellMetrics.setCellIndex(ts.tileGridPosition[0], ts.tileGridPosition[1]);
		for (int dir = 0; dir < NUM_DIRECTIONS; dir++){
			TileScript neighbor = getTile(cellMetrics.getNeighborId(dir));
			if (neighbor != null){
				ts.setNeighbor(neighbor);
				neighbor.setNeighbor(ts);
			}
		}
		flowDirty = true;
	}

	public void removeTile(TileScript ts){
		if (tiles.Remove(ts)){
			tileCount[ts.currentType]--;
		}
		foreach (TileScript neighbor in ts.neighbors){
			neighbor.neighbors.Remove(ts);
		}
		ts.neighbors.Clear();
		flowDirty = true;
	}

	public void changeTileCount(TileType from, TileType to){
		tileCount[from]--;
		tileCount[to]++;
		flowDirty = true;
	}

	/// <summary>
	/// The registered tile at the grid position, or null.
	/// </summary>
	private TileScript getTile(int[] gridPosition){
		foreach (TileScript ts in tiles){
			if (ts.tileGridPosition[0] == gridPosition[0] && ts.tileGridPosition[1] == gridPosition[1])
				return ts;
		}
		return null;
	}

	public static Vector3 getTilePlacement(int[] gridPosition){
		cellMetrics.setCellIndex(gridPosition[0], gridPosition[1]);
		int[] center = cellMetrics.getCenterXY();
		return new Vector3((float)center[0] / CELL_RADIUS, TileScript.DEFAULT_BALL_HEIGHT, (float)center[1] / CELL_RADIUS);
	}

	/// <summary>
	/// In edit mode, rings the tile with Ball tiles on its empty grid neighbours, where the board can
	/// grow.
	/// </summary>
	public static void gotBalls(TileScript tile){
		if (!isEditMode)
			return;
		TileController tc = getInstance();
		for (int dir = 0; dir < NUM_DIRECTIONS; dir++){
			cellMetrics.setCellIndex(tile.tileGridPosition[0], tile.tileGridPosition[1]);
			int[] neighborId = cellMetrics.getNeighborId(dir);
			if (tc.getTile(neighborId) == null){
				TileScript.createTile(neighborId, TileType.Ball);
			}
		}
	}

	public Transform getRootTransform(){
		return rootTransform;
	}

	public Transform getHeightTransform(){
		return heightTransform;
	}

	/// <summary>
	/// Recomputes the flow at once when now is true, else in the controller's next LateUpdate.
	/// </summary>
	public static void updateFlow(bool now = false){
		TileController tc = getInstance(false);
		if (tc == null)
			return;
		if (now)
			tc.recomputeFlow();
		else
			tc.flowDirty = true;
	}

	/// <summary>
	/// Resets the machines' flow and the plants' incoming flow, then hands each plant's outgoing
	/// flow on, from the highest plant to the lowest, so a plant has all of its incoming flow before
	/// it passes it on.
	/// </summary>
	private void recomputeFlow(){
		flowDirty = false;
		_skyFlow = 0;

		List<TileScript> plants = new List<TileScript>();
		foreach (TileScript ts in tiles){
			if (ts.currentType == TileType.Machine || ts.currentType == TileType.Plant){
				ts.currentBehaviour.resetFlow();
			}
			if (ts.currentType == TileType.Plant){
				plants.Add(ts);
			}
		}

		plants.Sort(new TileComparer());
		plants.Reverse();

		// A plant adds what it receives to its incoming flow, a machine turns it into damage.
		foreach (TileScript plant in plants){
			FlowObject flow = ((PlantBehaviour)plant.currentBehaviour).flowObject;
			float outgoing = flow.getOutgoingFlow();
			TileScript target = flow.getTarget();

			if (target != null && (target.currentType == TileType.Plant || target.currentType == TileType.Machine)){
				target.currentBehaviour.reciveFlow(outgoing);
			}
			else{
				_skyFlow += outgoing;
			}
		}
	}
}
