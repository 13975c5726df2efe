/*
 * Tests drive the hex board and single scene scripts through the Play frame helper and check
 * positions, logs and components afterwards. Each test starts with Play.fresh or Play.scene before
 * building any objects. The board and child helpers build the transform setups that SetRoot and
 * SetRootHeight read. The near helper compares positions within a hundredth of a unit, and log
 * checks read Debug.messages, which hold only the messages of the current test.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The hex board prototype and the scene scripts, built as a scene would hold them.
public class SceneScriptTests
{
	/// <summary>
	/// Passes when the two points lie within 0.01 of each other; positions that go through rotation
	/// or interpolation are not exact.
	/// </summary>
	static void near(Vector3 expected, Vector3 actual) { Assert.InRange(Vector3.Distance(expected, actual), 0f, 0.01f); }

	// The board's TileController with the root and height transforms its scene sets.
	static TileController board(Vector3 root, Vector3 height)
	{
		TileController tc = new GameObject("TileController").AddComponent<TileController>();
		tc.rootTransform = new GameObject("Root").transform;
		tc.rootTransform.position = root;
		tc.heightTransform = new GameObject("Height").transform;
		tc.heightTransform.position = height;
		return tc;
	}

	/// <summary>
	/// Creates the child under its own new parent. The parent is placed first and the child's world
	/// position is set afterwards, so `at` is a world position and not an offset from the parent.
	/// </summary>
	static Transform child(string name, Vector3 parentAt, Vector3 at)
	{
		Transform c = new GameObject(name).transform;
		c.parent = new GameObject(name + "Parent").transform;
		c.parent.position = parentAt;
		c.position = at;
		return c;
	}

	[Fact]
	public void placeHexagonsMakesTwentyCylindersAndLogsTheirNeighbours()
	{
		Play.fresh();
		PlaceHexagons place = new GameObject("Board").AddComponent<PlaceHexagons>();
		place.hexagon = new GameObject("hexagon");
		Play.seconds(0.02f);

		// Looks each cylinder up by the name PlaceHexagons gives it, with column i and row j in
		// brackets.
		System.Func<int, int, Vector3> hex = (i, j) => GameObject.Find("Cylinder [" + i + "," + j + "]").transform.position;
		for (int j = 0; j < 4; j++)
			for (int i = 0; i < 5; i++)
				Assert.NotNull(GameObject.Find("Cylinder [" + i + "," + j + "]"));
		near(new Vector3(7, 0, 4), hex(1, 0));
		string[] links = Debug.messages.Where(m => m.StartsWith("Hex: ")).ToArray();
		// 43 neighbouring pairs on 5 columns of 4, each logged from both sides.
		Assert.Equal(86, links.Length);
		Assert.Contains("Hex: (0,0) have neighbor: 0,1", links);
		foreach (string m in links)
		{
			// Takes the four numbers in order, so "Hex: (0,0) have neighbor: 0,1" gives 0, 0, 0,
			// 1: the logged tile and then its neighbour.
			int[] n = Regex.Matches(m, @"\d+").Select(x => int.Parse(x.Value)).ToArray();
			// Real neighbours stand between 4 and 5 units apart, so a wrong pair in the log fails
			// here.
			Assert.InRange(Vector3.Distance(hex(n[0], n[1]), hex(n[2], n[3])), 4f, 5f);
		}
	}

	[Fact]
	public void natureUnitWalksFromTileToTile()
	{
		Play.fresh();
		TileScript start = TileScript.createTile(new[] { 0, 0 }, TileType.Neutral);
		TileScript.createTile(new[] { 1, 0 }, TileType.Neutral);
		TileScript.createTile(new[] { 0, 1 }, TileType.Neutral);
		NatureUnitScript unit = new GameObject("Unit").AddComponent<NatureUnitScript>();
		unit.spawnOnTile(start);
		// spawnOnTile has already picked a target tile, and that tile must be one of the start
		// tile's neighbours.
		TileScript first = unit.endTile;
		Assert.Contains(first, start.neighbors);

		Play.seconds(0.5f);
		// Half a second puts the unit halfway, so one step takes about a second. After 1.02 s in
		// total it has arrived at first, which becomes its start tile, and it has picked a next
		// tile among first's neighbours.
		near(Vector3.Lerp(start.transform.position, first.transform.position, 0.5f), unit.transform.position);
		Play.seconds(0.52f);
		Assert.Same(first, unit.startTile);
		Assert.Contains(unit.endTile, first.neighbors);
	}

	[Fact]
	public void followerFollowsItsTargetOrOnlyItsStart()
	{
		Play.fresh();
		Transform target = new GameObject("Target").transform;
		target.position = new Vector3(1, 2, 3);
		Follower follow = new GameObject("Follow").AddComponent<Follower>();
		follow.target = target;
		Follower once = new GameObject("Once").AddComponent<Follower>();
		once.target = target;
		once.initOnly = true;
		// One frame lets both followers take the target's first position before the target moves.
		Play.seconds(0.02f);
		target.position = new Vector3(4, 5, 6);
		Play.seconds(0.02f);

		near(new Vector3(4, 5, 6), follow.transform.position);
		near(new Vector3(1, 2, 3), once.transform.position);
	}

	[Fact]
	public void setRootPutsItOnTheRootAndTurnsItsParentAway()
	{
		Play.fresh();
		TileController tc = board(new Vector3(2, 0, 2), new Vector3(0, 7, 0));
		Transform arrow = child("Arrow", new Vector3(6, 3, 2), Vector3.zero);
		arrow.gameObject.AddComponent<SetRoot>();
		Play.seconds(0.02f);
		near(new Vector3(2, 0, 2), arrow.position);
		// The arrow stands on the root, and its parent at (6,3,2) stays where it is. Flattened,
		// the line from the root (2,0,2) to the parent is (4,0,0), so the parent faces +x, away
		// from the root. After the root moves to (6,0,6), the same line is (0,0,-4), which gives
		// forward (0,0,-1).
		near(Vector3.right, arrow.parent.forward);

		tc.rootTransform.position = new Vector3(6, 0, 6);
		Play.seconds(0.02f);
		near(new Vector3(6, 0, 6), arrow.position);
		near(new Vector3(0, 0, -1), arrow.parent.forward);
	}

	[Fact]
	public void setRootHeightTakesTheBoardsHeight()
	{
		Play.fresh();
		TileController tc = board(Vector3.zero, new Vector3(5, 7, 5));
		Transform mark = child("Mark", Vector3.zero, new Vector3(1, 2, 3));
		mark.gameObject.AddComponent<SetRootHeight>();
		// Checked before any frame has run, so the height is already applied when the component is
		// added. x and z stay at 1 and 3, and only y takes the height transform's 7.
		near(new Vector3(1, 7, 3), mark.position);

		tc.heightTransform.position = new Vector3(5, 9, 5);
		Play.seconds(0.02f);
		near(new Vector3(1, 9, 3), mark.position);
	}

	[Fact]
	public void scalePulsePeaksOnceASecond()
	{
		Play.fresh();
		GameObject star = new GameObject("Star");
		star.transform.localScale = Vector3.one * 2;
		star.AddComponent<ScalePulse>();
		List<float> sizes = new List<float>();
		// Fifty frames of 0.02 s cover exactly one second, which is one pulse.
		for (int n = 0; n < 50; n++)
		{
			Play.seconds(0.02f);
			sizes.Add(star.transform.localScale.x);
		}
		// The start scale of 2 must grow past 3 but stay below 2 × 1.7 × 1.3 = 4.42.
		Assert.InRange(sizes.Max(), 3f, 2 * 1.7f * 1.3f);
		Assert.InRange(sizes.Min(), 2f, 2.2f);
		// The pulse is short: most of the second stays near the start scale.
		Assert.InRange(sizes.Count(s => s > 2.6f), 1, 10);
	}

	[Fact]
	public void randomRotationTurnsOnceAndRemovesItself()
	{
		Play.fresh();
		GameObject rock = new GameObject("Rock");
		// Awake has turned it freely; a copy with the lock set turns it by a multiple of 60 degrees.
		rock.AddComponent<RandomRotation>().lockTo60Degree = true;
		GameObject hex = (GameObject)Object.Instantiate(rock);
		float turn = Quaternion.Angle(rock.transform.rotation, hex.transform.rotation);
		// Quaternion.Angle never exceeds 180, so this range allows a turn of one to three
		// 60-degree steps but never zero.
		Assert.InRange(turn, 59f, 181f);
		// The turn rounded to whole 60-degree steps must match the measured turn to one decimal
		// place.
		Assert.Equal(System.MathF.Round(turn / 60) * 60, turn, 1);

		// Both the original and the copy remove their RandomRotation after turning, so neither
		// keeps turning.
		Play.seconds(0.1f);
		Assert.Null(rock.GetComponent<RandomRotation>());
		Assert.Null(hex.GetComponent<RandomRotation>());
	}

	[Fact]
	public void worldParticleSystemPlacesParticlesOnASphereAndSpins()
	{
		Play.fresh();
		GameObject sky = new GameObject("Sky");
		ParticleEmitter emitter = sky.AddComponent<ParticleEmitter>();
		sky.AddComponent<WorldParticleSystem>().numberOfParticles = 50;
		Play.seconds(1f);

		Assert.Equal(50, emitter.particles.Length);
		// Each of the 50 particles lies at distance 20 from the origin, within 0.01.
		Assert.All(emitter.particles, p => Assert.InRange(p.position.magnitude, 19.99f, 20.01f));
		// After one second the sky has turned between 2 and 5 degrees about the y axis.
		Assert.InRange(sky.transform.eulerAngles.y, 2f, 5.01f);
	}

	[Fact]
	public void tileEarthGUIWarns()
	{
		Play.fresh();
		new GameObject("Earth").AddComponent<TileEarthGUI>();
		Play.seconds(0.02f);
		Assert.Contains("Warning: This script is not used anymore! Remove it from the gameObject", Debug.messages);
	}

	[Fact]
	public void interpolationMathLogsItsCurve()
	{
		Play.fresh();
		new GameObject("Math").AddComponent<interpolationMath>();
		Play.seconds(0.02f);

		// The only messages this scene logs are the curve's values, so each one must parse as a
		// float.
		float[] curve = Debug.messages.Select(float.Parse).ToArray();
		Assert.Equal(12, curve.Length);
		Assert.Equal(0f, curve[0], 5);
		Assert.Equal(1f, curve[11], 5);
		for (int n = 1; n < 12; n++)
		{
			Assert.True(curve[n] > curve[n - 1]);
			// The curve is symmetric about its middle: curve[n] + curve[11 - n] is 1. For example,
			// curve[0] = 0 and curve[11] = 1.
			Assert.Equal(1f, curve[n] + curve[11 - n], 4);
		}
	}

	[Fact]
	public void onContinueToLevelGivesTheNextSceneCreditsTheMenuAndWraps()
	{
		Play.scene("credits");
		// Credits leads to the main menu, the main menu leads to the scene index after its own,
		// and the outro leads back to credits.
		Assert.Equal((int)LvlSetup.SceneList.MainMenu, LvlSetup.onContinueToLevel());
		Engine.loadScene("MainMenu");
		Assert.Equal(Application.loadedLevel + 1, LvlSetup.onContinueToLevel());
		Engine.loadScene("outro");
		Assert.Equal((int)LvlSetup.SceneList.Credits, LvlSetup.onContinueToLevel());
	}
}
