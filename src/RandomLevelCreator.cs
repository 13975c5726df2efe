/*
 * Builds a random level in Awake from the tiles of the TileController instance. It turns a random
 * number of Ball tiles into Neutral tiles, then randomizes the height of every non-Ball tile.
 * After that it places Machines on random Ball tiles and Plants on random Neutral tiles. Finally
 * it calls removeBallsFromNeighbors on each non-Ball tile. Because heights are randomized before
 * Machines are placed, Machine tiles keep the height they had as Ball tiles.
 */
using UnityEngine;
using System.Collections;

public class RandomLevelCreator : MonoBehaviour {

	private TileController tileController;

	void Awake () {
	
		tileController = TileController.getInstance(false);

		// The integer Random.Range excludes its maximum, so the count runs from MIN to MAX − 1.
		addRandomTiles(Random.Range(GameController.RANDOM_LEVEL_SPAWN_AMOUNT_MIN,GameController.RANDOM_LEVEL_SPAWN_AMOUNT_MAX));

		randomizeAll();

		int machinesNumber = Random.Range(GameController.RANDOM_LEVEL_MIN_MACHINES, GameController.RANDOM_LEVEL_MAX_MACHINES);
		for(int i = 0; i < machinesNumber; i ++) {
			addBehaviour(TileType.Ball, TileType.Machine);
		}

		int plantsNumber = Random.Range(GameController.RANDOM_LEVEL_MIN_PLANTS, GameController.RANDOM_LEVEL_MAX_PLANTS);
		for(int i = 0; i < plantsNumber; i ++) {
			addBehaviour(TileType.Neutral, TileType.Plant);
		}

		// thanks for rebuild in editor mode
		foreach(TileScript script in tileController.tiles) {
			if(script.currentType != TileType.Ball) {
				script.removeBallsFromNeighbors();
			}
		}

	}

	/// <summary>
	/// Collects the indices of all tiles of the target type and converts one of them, chosen
	/// uniformly. If no tile matches, Random.Range(0,0) returns 0 and indexing the empty list
	/// throws.
	/// </summary>
	private void addBehaviour(TileType target, TileType type) {
		ArrayList recipientIndex = new ArrayList();
		for(int i = 0; i < tileController.tiles.Count; i ++) {
			if(tileController.tiles[i].currentType == target) {
				recipientIndex.Add(i);
			}
		}

		tileController.tiles[(int)recipientIndex[Random.Range(0,recipientIndex.Count)]].createType(type);
	}

	private void randomizeAll() {
		foreach(TileScript script in tileController.tiles) {
			if(script.currentType != TileType.Ball) {
				script.tileHeightReal = Random.Range(GameController.RANDOM_LEVEL_TILE_MIN_HEIGHT,GameController.RANDOM_LEVEL_TILE_MAX_HEIGHT);
			}
		}
	}

	private void addRandomTiles(int amount) {
		for(int i = 0; i < amount; i ++) {
			// The candidate list is rebuilt on every pass, so it reflects the types set by the
			// previous createType call.
			ArrayList recipientIndex = new ArrayList();
			for(int j = 0; j < tileController.tiles.Count; j ++) {
				if(tileController.tiles[j].currentType == TileType.Ball) {
					recipientIndex.Add(j);
				}
			}

			tileController.tiles[(int)recipientIndex[Random.Range(0,recipientIndex.Count)]].createType(TileType.Neutral);
		}
	}


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
