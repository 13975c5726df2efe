using System.Linq;
using UnityEngine;
using Xunit;

// The random level, and board editing through TileScript.createTile and the TileController it fills.
public class BoardTests
{
	/// <summary>
	/// A property rather than a field, so each read gets the controller of whatever scene the test
	/// has just built.
	/// </summary>
	static TileController tc { get { return TileController.getInstance(false); } }

	// A tile at (1, 1) and the six grid cells around it.
	static TileScript ring(TileType centre, TileType around)
	{
		TileScript c = TileScript.createTile(new[] { 1, 1 }, centre);
		// Around (1, 1) these are the two cells at first index 1, plus second index 1 and 2 at
		// first index 0 and 2. The six-neighbour count below depends on createTile linking exactly
		// these.
		int[][] cells = { new[] { 1, 0 }, new[] { 1, 2 }, new[] { 0, 1 }, new[] { 0, 2 }, new[] { 2, 1 }, new[] { 2, 2 } };
		foreach (int[] p in cells)
			TileScript.createTile(p, around);
		return c;
	}

	[Fact]
	public void createTileLinksTheSixNeighboursAndCountsTypes()
	{
		Play.fresh();
		TileScript centre = ring(TileType.Plant, TileType.Neutral);
		TileScript far = TileScript.createTile(new[] { 3, 3 }, TileType.Machine);

		Assert.Equal(6, centre.neighbors.Count);
		// (3, 3) touches none of the ring cells, so createTile links it to nothing.
		Assert.Empty(far.neighbors);
		Assert.Equal(1, tc.tileCount[TileType.Plant]);
		Assert.Equal(6, tc.tileCount[TileType.Neutral]);
		Assert.Equal(1, tc.tileCount[TileType.Machine]);
		Assert.DoesNotContain(Debug.messages, m => m.StartsWith("Error"));
	}

	[Fact]
	public void randomLevelTurnsTheBallGridIntoABoard()
	{
		Play.scene("random");
		Play.seconds(0.1f);
		int land = tc.tileCount[TileType.Neutral] + tc.tileCount[TileType.Plant];
		// InRange includes both ends, so the "- 1" makes each MAX constant an exclusive upper
		// bound.
		Assert.InRange(land, GameController.RANDOM_LEVEL_SPAWN_AMOUNT_MIN, GameController.RANDOM_LEVEL_SPAWN_AMOUNT_MAX - 1);
		Assert.InRange(tc.tileCount[TileType.Machine], GameController.RANDOM_LEVEL_MIN_MACHINES, GameController.RANDOM_LEVEL_MAX_MACHINES - 1);
		Assert.InRange(tc.tileCount[TileType.Plant], GameController.RANDOM_LEVEL_MIN_PLANTS, GameController.RANDOM_LEVEL_MAX_PLANTS - 1);
		Assert.Equal(0, tc.tileCount[TileType.Ball]);
		Assert.Equal(land + tc.tileCount[TileType.Machine], tc.tiles.Count);
		Assert.Equal(tc.tiles.Count, Object.FindObjectsOfType(typeof(TileScript)).Length);
		Assert.All(tc.tiles.Where(t => t.currentType != TileType.Machine), t => Assert.InRange(t.tileHeight, 8, 10));
		// Links run both ways: every neighbour lists the tile back.
		Assert.All(tc.tiles, t => Assert.All(t.neighbors, n => Assert.Contains(t, n.neighbors)));
		// Each link is counted once from each of its two tiles.
		Assert.True(tc.tiles.Sum(t => t.neighbors.Count) > land);
	}

	[Fact]
	public void editModeRingsATileWithBallsAndChangeToBallTakesThemAway()
	{
		Play.fresh();
		TileController.isEditMode = true;
		TileScript centre = TileScript.createTile(new[] { 2, 2 }, TileType.Neutral);
		// In edit mode a new tile is ringed with six ball tiles, and each ball is linked only to
		// it.
		Assert.Equal(6, tc.tileCount[TileType.Ball]);
		Assert.Equal(6, centre.neighbors.Count(n => n.currentType == TileType.Ball));
		Assert.All(centre.neighbors, b => Assert.Equal(new[] { centre }, b.neighbors));

		// Turning the centre into a ball takes it and its six balls off the board, leaving every
		// count at zero.
		centre.changeToBall();
		Assert.Empty(tc.tiles);
		Assert.All(tc.tileCount.Values, n => Assert.Equal(0, n));
	}

	[Fact]
	public void changeToBallAndDestroyTileTakeTilesAwayAndCountsFollow()
	{
		Play.fresh();
		TileScript plant = TileScript.createTile(new[] { 1, 1 }, TileType.Plant);
		TileScript neutral = TileScript.createTile(new[] { 1, 2 }, TileType.Neutral);
		TileScript machine = TileScript.createTile(new[] { 2, 1 }, TileType.Machine);
		TileScript lone = TileScript.createTile(new[] { 5, 5 }, TileType.Neutral);

		// lone has no neighbours and leaves the list at once. neutral sits beside plant and stays
		// as a ball until play runs a frame.
		lone.changeToBall();
		neutral.changeToBall();
		machine.destroyTile();
		Assert.Equal(new[] { plant, neutral }, tc.tiles);
		Assert.Equal(new[] { neutral }, plant.neighbors);
		Assert.Equal(1, tc.tileCount[TileType.Ball]);
		Assert.Equal(0, tc.tileCount[TileType.Neutral] + tc.tileCount[TileType.Machine]);

		// A ball left on the board in play goes at its start.
		Play.seconds(0.02f);
		Assert.Equal(new[] { plant }, tc.tiles);
		Assert.Empty(plant.neighbors);
		Assert.Equal(0, tc.tileCount[TileType.Ball]);
		// Destroyed engine objects compare equal to null.
		Assert.True(machine == null && neutral == null && lone == null);
	}

	[Fact]
	public void aSeventhNeighbourAndASameTypeChangeWarn()
	{
		Play.fresh();
		TileScript centre = ring(TileType.Plant, TileType.Neutral);
		// A second tile on an occupied cell is linked as an extra neighbour instead of replacing
		// the first, so centre reaches 7 and logs a warning.
		TileScript.createTile(new[] { 1, 0 }, TileType.Neutral);
		Assert.Equal(7, centre.neighbors.Count);
		Assert.Contains(Debug.messages, m => m.StartsWith("Warning: The tile: 'Tile (1 , 1) Plant' has more than 6 neighbors"));

		// Setting the type a tile already has only warns, and the Plant count stays at 1.
		centre.createType(TileType.Plant);
		Assert.Contains(Debug.messages, m => m.StartsWith("Warning: TileScript.changeType(): Trying to set the tileType to the same"));
		Assert.Equal(1, tc.tileCount[TileType.Plant]);
	}
}
