using UnityEngine;

/// <summary>
/// Takes a tile off the board and destroys it.
/// </summary>
public class TileDeleter {

	public static void DeleteTile(TileScript tile){
		TileController tc = TileController.getInstance(false);
		// Every tile registers with a controller as it awakes; removeTile also unlinks its neighbours.
		if (tc != null){
			tc.removeTile(tile);
		}

		if (Application.isPlaying)
			Object.Destroy(tile.gameObject);
		else
			Object.DestroyImmediate(tile.gameObject);
	}
}
