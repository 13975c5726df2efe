/*
 * Moves this object in a straight line from tile to tile, and on arrival asks the reached tile for
 * the next one through getDirrection. Update does nothing while either tile is null; spawnOnTile
 * places the object on a tile and starts the first leg.
 */
using UnityEngine;

public class NatureUnitScript : MonoBehaviour {

	public TileScript startTile;
	public TileScript endTile;

	[SerializeField]
	private Transform startTileTransform;
	[SerializeField]
	private Transform endTileTransform;
	[SerializeField]
	private Transform thisTransform;

	private float travel;

	public float speed = 1f;


	private void Start() {
		thisTransform = transform;
	}

	// Update is called once per frame
	void Update () {
		if(startTile == null || endTile == null) {
			return;
		}
		travel += Time.deltaTime * speed;

		// travel runs from 0 at the start tile to 1 at the end tile.
		transform.position = startTileTransform.position * (1 - travel) + endTileTransform.position * travel;

		if(travel > 1) {
			travel = 1;
			onArrive();
		}
	}

	public void spawnOnTile(TileScript startTile) {
		endTile = startTile;
		endTileTransform = startTile.transform;
		travel = 1;
		thisTransform = transform;

		thisTransform.position = endTileTransform.position;

		onArrive();
	}

	private void onArrive() {
		startTile = endTile;
		startTileTransform = startTile.transform;
		endTile = startTile.getDirrection();
		endTileTransform = endTile.transform;
		travel = 0;
	}
}
