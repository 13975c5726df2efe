using UnityEngine;

/// <summary>
/// Takes a tile off the board and destroys it.
/// </summary>
public class TileDeleter {

	public static void DeleteTile(TileScript tile){
		// removeTile also unlinks its neighbours.
		TileController.getInstance().removeTile(tile);

		if (Application.isPlaying)
			Object.Destroy(tile.gameObject);
		else
			Object.DestroyImmediate(tile.gameObject);
	}
}
