using UnityEngine;

/// <summary>
/// Raises and lowers tiles.
/// </summary>
public class TileMovement {

	public enum Direction { Still, Up, Down }

	/// <summary>
	/// Moves the tile by |amount| x speed x Time.deltaTime; tileHeight keeps it within 8..12.
	/// </summary>
	public static void moveTile(TileScript tile, Direction dir, float amount, float speed){
		float step = Mathf.Abs(amount) * speed * Time.deltaTime;
		// tileHeightReal is read, and bufferedHeight set, because bufferedHeight only catches up in
		// the tile's next Update, after the flow is recomputed.
		tile.tileHeight = tile.tileHeightReal + (dir == Direction.Up ? step : -step);
		tile.bufferedHeight = tile.tileHeightReal;
		tile.isMoving = true;
		TileController.updateFlow();
	}
}
