using UnityEngine;

public class GameController : MonoBehaviour {
	// Variables	
	public const string GAME_VERSION = "RC1";
	
	// CONSTS
	public const int CREDITSSPEED = 30; // the speed multiplied by deltaTime
	/// <summary>
	/// Used as a height in world units above the spawn point.
	/// </summary>
	public const float FLOWLIFT = 3.7f; // how high the flow spawns when a tornado is spawned 
	public const float VISUELFLOWBREAK = 4f;
	public const float CONSTANT_VISUEL_FLOW_BREAK = 1.0f;
	public const float FLOW_RANDOMIZER = 0.7f;
	public const float FLOW_TO_SKY_RANDOMIZER_START = 0.5f;
	public const float FLOW_TO_SKY_RANDOMIZER_END = 0.5f;
	
	/// <summary>
	/// The RAISE/LOWER/MOVE groups below are paired per object kind: sky flow, GO and tornado.
	/// </summary>
	public const float SKY_RAISEFIRST = -0.8f; 
	public const float SKY_LOWERLAST = 0.12f;
	public const float SKY_MOVEFIRST = 0.8f;
	public const float SKY_MOVELAST = 0.3f;
	
	public const float GO_RAISEFIRST = 0.2f; 
	public const float GO_LOWERLAST = -0.2f;
	public const float GO_MOVEFIRST = 0.4f;
	public const float GO_MOVELAST = 0.0f;

	public const float TORNADO_RAISEFIRST = 0.0f; 
	public const float TORNADO_LOWERLAST = 0.0f;
	public const float TORNADO_MOVEFIRST = 0.0f;
	public const float TORNADO_MOVELAST = 0.0f;
	public const float TORNADO_DESPAWN_FADE_TIME = 2.0f;
	/** Variance factor on the anlges producedwith RandomRange(0, max/min) * THIS
	 */
	public const float TORNADO_FLOW_RANDOM_FACTOR = 2.0f; 
	
	public const float GO_DEPARTING_Y = 0f;
	public const float GO_FIRST_Y = 0.8f;
	public const float GO_LAST_Y = 0.8f;
	public const float GO_DESTERNATION_Y = 0f;
	
	public const float TORNADO_DEPARTING_Y = 0f;
	public const float TORNADO_FIRST_Y = 3f;
	public const float TORNADO_LAST_Y = 2f;
	public const float TORNADO_DESTERNATION_Y = 1f;
	
	public const float TORNADO_LIFETIME = 3f;
	
	public const float CAMERA_TILT_LIMIT = 30;
	public static Vector3 TORNADO_INIT_POSITION = new Vector3(0, 4.2f, 0);
	/// <summary>
	/// Index 0 is the lower bound and index 1 the upper bound.
	/// </summary>
	public static float[] FLOW_LIMITS = new float[] { 1.1f, 20f};
	public static float[] MMSPEEDS = new float[] {1, 0.7f, 0.2f};
	/// <summary>
	/// Cloud power needed for a tornado.
	/// </summary>
	public const int PRICE = 25; // pris for at producere en tornado
	public const float CLOUD_GAIN = 0.5f; // how much the cloud loads each frame
	public const float MAX_POWER_IN_COULD = 100f;
	public const float MAX_HEALTH = 100f;
	
	// Machine consts
	
	public const float _START_HEALTH = 100f;
	public const float ROTATE_SMOOTH = 5f;
	public const float MACHINE_ATTACK_DAMAGE_SHOOT = 30f;
	public const float MACHINE_ATTACK_DAMAGE_FLAME = 30f;
	public const float ATTACK_COOLDOWN_FOR_MACHINE = 9f;
	public const float LOOK_FOR_TARGETS_TIMER = 0.2f;
	/// <summary>
	/// Height difference within which a machine counts as level with its target and attacks.
	/// </summary>
	public const float MACHINE_LEVEL_TOLERANCE = 0.01f; // the turret must be within xx degrees to shoot
	public const float MACHINE_MOVE_SPEED = 0.5f; // how fast the movement-mechanism is
	public const float MACHINE_ROTATION_TOLORANCE = 0.03f;
	public const float TORNADO_POWER = 1.4f;
	public const float FLAMETHROWER_EMIT_TIME = 1f; // how long the machine shoots fire thingamaboballs at a time
	/// <summary>
	/// Seconds between the win/lose decision and the automatic end screen.
	/// </summary>
	public const float TIME_TO_WATCH_THE_FLOW_WHEN_YOU_WIN = 8f;  // seconds -- after winning/losing
	public const float TAKEOVER_TIME = 6f;
	
	
	// Plant consts
	
	public const float DAMAGE_MULTIPLAYER = 0.2f; // is multiplied to with the neighbour size
	public const float HEALING_MULTIPLYER = 0.01f;
	public const float ATTACK_COOLDOWN_FOR_PLANTS = 4f;
	public const float HEAL_COOLDOWN	= 0.2f;
	public const float HEAL_GAIN_PER_FLOW_USED_FOR_HEALING = 0.6f;
	public const float LOOK_FOR_HOSTILES_COOLDOWN = 1f;
	public const float PLANT_TAKEOVER_DELAY = 3f;
	public const float PLANT_ROTATION_TOLORANCE = 0.03f;
	/// <summary>
	/// Attack speed is flow divided by this value, so a smaller number makes attacks faster.
	/// </summary>
	public const float MIN_CROP_FLOW_ATTACKSPEED = 3f; // az bigger the faster, it will be flow/this
	public const float MAX_CROP_FLOW_ATTACKSPEED = 30f;
	public const float ENDGAME_FLOW_SPEED = 2f;
	public const float WAIT_TORNADO_TIME = 2f;
	
	// Tile consts
	
	public const float MIN_TILEHEIGHT = 8;
	public const float MAX_TILEHEIGHT = 12;
	public const float MOVESPEED = 3.8f;
	
	// InputController consts
	
	public const float SOFT_SELECTION_DISTANCE = 0.7f; // in cm
	
	
	// TUtorial
	public const float TUTORIAL_FLOW_REQUERET = 15f;
	public const float LOWERTUTORIALTIPSDISTANCE = 158f;
	public const float LOWERTUTORIALTIPSSPEED = 10f;
	
	
	// levels
	public const int RANDOM_LEVEL_SPAWN_AMOUNT_MIN = 40;
	public const int RANDOM_LEVEL_SPAWN_AMOUNT_MAX = 60;
	public const float RANDOM_LEVEL_TILE_MIN_HEIGHT = 7.5f;
	public const float RANDOM_LEVEL_TILE_MAX_HEIGHT = 10f;
	public static int RANDOM_LEVEL_MIN_MACHINES = 5;
	public static int RANDOM_LEVEL_MAX_MACHINES = 12;
	public static int RANDOM_LEVEL_MIN_PLANTS = 2;
	public static int RANDOM_LEVEL_MAX_PLANTS = 3;
}
