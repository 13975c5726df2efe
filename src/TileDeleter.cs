using UnityEngine;

/// <summary>
/// Takes a tile off the board and destroys it.
/// </summary>
public class TileDeleter {

	public static void DeleteTile(TileScript tile){
		TileController tc = TileController.getInstance(false);
		if (tc != null){
			tc.removeTile(tile);
		}
		else{
			foreach (TileScript neighbor in tile.neighbors){
				neighbor.neighbors.Remove(tile);
			}
			tile.neighbors.Clear();
		}

		if (Application.isPlaying)
			Object.Destroy(tile.gameObject);
		else
			Object.DestroyImmediate(tile.gameObject);
	}
}
