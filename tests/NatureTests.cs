using UnityEngine;
using Xunit;

// Machines and plants, with the flow between the plants, the cloud and the tornado.
public class NatureTests
{
	// A board of tiles made with TileScript.createTile; a frame lets bufferedHeight and the flow follow.
	static TileScript[] board(params (int i, int j, TileType type, float height)[] tiles)
	{
		Play.fresh();
		Cloud.cloudPower = 0;
		new GameObject("Main Camera").AddComponent<AudioListener>();
		TileScript[] made = new TileScript[tiles.Length];
		for (int n = 0; n < tiles.Length; n++)
		{
			made[n] = TileScript.createTile(new[] { tiles[n].i, tiles[n].j }, tiles[n].type);
			made[n].tileHeight = tiles[n].height;
		}
		Play.seconds(0.02f);
		return made;
	}

	static FlowObject flow(TileScript plant) { return ((PlantBehaviour)plant.currentBehaviour).flowObject; }

	static float machineFlow(TileScript machine) { return ((MachineBehaviour)machine.currentBehaviour).getFlow(); }

	static bool modelShown(TileScript machine) { return machine.model.GetComponentInChildren<Renderer>().enabled; }

	[Fact]
	public void machines()
	{
		// The machine targets the neighbour nearest its height, the neutral tile at 11, and rises to it;
		// once that is its own, it goes down to the plant at 8.
		TileScript[] t = board((0, 0, TileType.Machine, 10), (0, 1, TileType.Plant, 8), (1, 0, TileType.Neutral, 11));
		Play.seconds(10);
		Assert.Equal(11f, t[0].tileHeight, 3);
		Play.seconds(22);
		Assert.Equal(8f, t[0].tileHeight, 3);
	}

	[Fact]
	public void plants()
	{
		Play.scene("level1");
		Play.seconds(5);
		// The plants took over the lower neutral tiles, fill the cloud and hit the machine beside them.
		Assert.Equal(TileType.Plant, Play.tile(1, 1).currentType);
		Assert.Equal(TileType.Plant, Play.tile(2, 0).currentType);
		Assert.True(Cloud.cloudPower > 0);
		Assert.True(Play.tile(2, 1).currentBehaviour.health < 100);
		Play.seconds(35);
		// The plants killed the machine at (2,1); killed by a machine, the plant at (1,1) became a machine.
		Assert.True(Play.tile(2, 1).currentBehaviour.isDead);
		Assert.Equal(TileType.Machine, Play.tile(1, 1).currentType);
	}

	[Fact]
	public void flowRunsDownhillToTheLowestPlantElseTheSky()
	{
		TileScript[] t = board((0, 0, TileType.Plant, 12), (0, 1, TileType.Plant, 10), (1, 0, TileType.Plant, 9),
			(0, 2, TileType.Plant, 8), (1, 1, TileType.Machine, 8));
		float[] limits = GameController.FLOW_LIMITS;
		// Own flow is linear in height: (0,1) at 10, half way, receives nothing.
		Assert.Equal(0f, flow(t[1]).getIncomingFlow());
		Assert.Equal((limits[0] + limits[1]) / 2, flow(t[1]).getOutgoingFlow(), 3);
		// (0,0) sends to its lowest lower plant (1,0), not (0,1); (0,1) to (0,2) at 8, not the machine at 8.
		Assert.Equal(limits[1], flow(t[2]).getIncomingFlow(), 3);
		Assert.Equal(flow(t[1]).getOutgoingFlow(), flow(t[3]).getIncomingFlow(), 3);
		Assert.Equal(0f, machineFlow(t[4]));
		// Highest first: (1,0) passes on what it received, and the two lowest plants send all of it to the sky.
		float sky = flow(t[2]).getOutgoingFlow() + flow(t[3]).getOutgoingFlow();
		Assert.Equal(limits[1] + flow(t[1]).getOutgoingFlow() + flow(t[2]).getOwnFlow() + limits[0], sky, 3);
		Assert.Equal(sky, TileController.getInstance(false).skyFlow, 3);
	}

	[Fact]
	public void overrideTileTakesTheFlowAndMachinesResetOnRecompute()
	{
		TileScript[] t = board((0, 0, TileType.Plant, 12), (0, 1, TileType.Plant, 10), (1, 0, TileType.Machine, 12));
		flow(t[0]).overrideTile = t[2];
		TileController.updateFlow(true);
		Assert.Equal(GameController.FLOW_LIMITS[1], machineFlow(t[2]), 3);
		Assert.Equal(0f, flow(t[1]).getIncomingFlow());
		flow(t[0]).overrideTile = null;
		TileController.updateFlow(true);
		Assert.Equal(0f, machineFlow(t[2]));
		Assert.Equal(GameController.FLOW_LIMITS[1], flow(t[1]).getIncomingFlow(), 3);
	}

	[Fact]
	public void cloudChargesFromTheSkyFlowUpToItsCap()
	{
		board((0, 0, TileType.Plant, 12));
		new GameObject("Cloud").AddComponent<Cloud>();
		Play.seconds(1);
		Assert.Equal(GameController.CLOUD_GAIN * GameController.FLOW_LIMITS[1] * 1, Cloud.cloudPower, 1);
		Cloud.cloudPower = GameController.MAX_POWER_IN_COULD - 1;
		Play.seconds(1);
		Assert.Equal(GameController.MAX_POWER_IN_COULD, Cloud.cloudPower);
	}

	[Fact]
	public void machineLevelsStepByStepWithANeutralTileAndTakesItOver()
	{
		TileScript[] t = board((0, 0, TileType.Machine, 10), (0, 1, TileType.Neutral, 9));
		Play.seconds(7.5f);
		Assert.InRange(t[0].tileHeight, 9.01f, 9.99f);
		Play.seconds(6);
		Assert.Equal(9f, t[0].tileHeight, 3);
		Assert.Equal(TileType.Machine, t[1].currentType);
	}

	[Fact]
	public void aMachinesMoveHoldsItsAnimationUntilTheLoop()
	{
		TileScript[] t = board((0, 0, TileType.Machine, 10));
		Play.seconds(3);
		MachineAnimationSetup animation = t[0].GetComponentInChildren<MachineAnimationSetup>();
		Assert.True(animation.isIdle);
		animation.doMoveUp();
		animation.doAttack();
		Assert.Contains("Cant play animation: ATTACK. Currently playing: MOVE_UP", Debug.messages);
	}

	[Fact]
	public void machineHibernatesWithNoEnemyAndWakesWhenOneComes()
	{
		TileScript[] t = board((0, 0, TileType.Machine, 10));
		Play.seconds(12);
		Assert.False(modelShown(t[0]));
		TileScript neutral = TileScript.createTile(new[] { 0, 1 }, TileType.Neutral);
		neutral.tileHeight = 10;
		Play.seconds(3);
		Assert.True(modelShown(t[0]));
		Assert.Equal(TileType.Machine, neutral.currentType);
		// The neutral tile taken, no enemy is left.
		Play.seconds(6);
		Assert.False(modelShown(t[0]));
	}

	[Fact]
	public void plantTakesOverALowerNeutralTileNotAHigherOne()
	{
		TileScript[] t = board((0, 1, TileType.Plant, 10), (0, 0, TileType.Neutral, 9), (0, 2, TileType.Neutral, 11));
		Play.seconds(GameController.LOOK_FOR_HOSTILES_COOLDOWN + GameController.PLANT_TAKEOVER_DELAY + 0.5f);
		Assert.Equal(TileType.Plant, t[1].currentType);
		Assert.Equal(TileType.Neutral, t[2].currentType);
		// The new plant is in the flow at once: the taker sends it its flow.
		Assert.Equal(flow(t[0]).getOutgoingFlow(), flow(t[1]).getIncomingFlow(), 3);
	}

	[Fact]
	public void machineKillsAPlantWhichBecomesAMachine()
	{
		TileScript[] t = board((0, 0, TileType.Machine, 10), (0, 1, TileType.Plant, 10));
		t[1].currentBehaviour.receiveAttack(t[0], 80);
		Renderer flame = t[0].GetComponentInChildren<FlameThrower>().renderer;
		bool fireOrExplosion = false;
		for (int n = 0; n < 100; n++, Play.seconds(0.1f))
			fireOrExplosion |= flame.enabled || GameObject.Find("TinyExplosion(Clone)") != null;
		Assert.True(fireOrExplosion);
		Assert.Contains("plantDeath", AudioSource.played);
		Assert.Equal(TileType.Machine, t[1].currentType);
	}

	[Fact]
	public void tornadoDrainsAMachineBesidePlantsIntoAPlant()
	{
		Play.scene("level1");
		Play.seconds(5);
		TileScript machine = Play.tile(2, 1);
		Play.mouse(Play.onScreen(machine));
		Play.seconds(0.1f);
		Play.click(Play.onScreen(machine));
		Play.seconds(2.5f);
		Assert.Contains("tornado", AudioSource.played);
		Assert.True(machine.currentBehaviour.isDead);
		Play.seconds(6);
		Assert.Equal(TileType.Plant, machine.currentType);
	}

	[Fact]
	public void plantAttacksAMachineBesideItAndHeals()
	{
		TileScript[] t = board((0, 0, TileType.Plant, 12), (0, 1, TileType.Machine, 8));
		t[0].currentBehaviour.receiveAttack(t[1], 50);
		Play.seconds(GameController.ATTACK_COOLDOWN_FOR_PLANTS + 0.1f);
		float outgoing = flow(t[0]).getOutgoingFlow();
		Assert.Equal(100 - GameController.DAMAGE_MULTIPLAYER * outgoing, t[1].currentBehaviour.health, 2);
		// A heal every HEAL_COOLDOWN s at most (a wait ends on a frame).
		float heals = GameController.ATTACK_COOLDOWN_FOR_PLANTS / GameController.HEAL_COOLDOWN * GameController.HEALING_MULTIPLYER * outgoing;
		Assert.InRange(t[0].currentBehaviour.health, 50 + 0.8f * heals, 50 + heals);
	}
}
