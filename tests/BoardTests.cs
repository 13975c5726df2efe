using UnityEngine;
using Xunit;

// Job 14: board editing, through TileScript.createTile and the TileController it fills.
public class BoardTests
{
	[Fact]
	public void createTileLinksTheSixNeighboursAndCountsTypes()
	{
		Play.fresh();
		TileScript centre = TileScript.createTile(new[] { 1, 1 }, TileType.Plant);
		int[][] around = { new[] { 1, 0 }, new[] { 1, 2 }, new[] { 0, 1 }, new[] { 0, 2 }, new[] { 2, 1 }, new[] { 2, 2 } };
		foreach (int[] p in around)
			TileScript.createTile(p, TileType.Neutral);
		TileScript far = TileScript.createTile(new[] { 3, 3 }, TileType.Machine);

		Assert.Equal(6, centre.neighbors.Count);
		Assert.Empty(far.neighbors);
		TileController tc = TileController.getInstance(false);
		Assert.Equal(1, tc.tileCount[TileType.Plant]);
		Assert.Equal(6, tc.tileCount[TileType.Neutral]);
		Assert.Equal(1, tc.tileCount[TileType.Machine]);
		Assert.DoesNotContain(Debug.messages, m => m.StartsWith("Error"));
	}
}
