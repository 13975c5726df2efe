/*
 * Handles player input in a level: dragging plant tiles, spawning tornadoes from machine tiles,
 * custom cursors, pause keys, help pages and the win/lose screens. Its static flags are shared
 * with other scripts, and GameSettings resets the win/lose/decided and ignorePauseCall flags on
 * each scene load. didIWinNow reads tile counts from the TileController and stamps the time.
 * Update then turns the result into winScreen or loseScreen after a click or after the watch
 * delay, OnGUI draws that screen, and Update handles its buttons. A mouse press picks a tile by
 * raycast, holding the button moves a plant vertically, and releasing it may spawn a tornado.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InputController : MonoBehaviour {

	/// <summary>
	/// returnFunction receives the hovered rect from isMouseOverWithDelegate.
	/// </summary>
	public delegate void SetHover(Rect hover);
	public static SetHover returnFunction;

	private GameObject selectedObject;
	
	private TileScript tile;
	
	public static AudioClip sound = null;
		
	public static bool ignorePauseCall = false;
	

	public static bool drawTornadoActiveCursor = false;
	
	public Texture2D defaultCursor, tornadoCursor, tornadoCursorInactive;
	public Texture2D moveCursor1, moveCursor2;
	
	public static bool tornadoEligible = false;
	
	/// <summary>
	/// Last direction sent to the plant animation, kept so moveDir is called only when the
	/// direction changes.
	/// </summary>
	private static TileMovement.Direction movingDir = TileMovement.Direction.Still;
	
	
	public static bool drawMoveCursor = false;
	
	
	// MENU + Lose+win
	private GameSettings gameSettings;
	public Texture2D bg;
    public Texture2D foreward_big_default, foreward_big_hover;
    public Texture2D menu_default, menu_hover;
    public Texture2D retry_default, retry_hover;
    public Texture2D win_text_dk, win_text_eng;
    private Texture2D picked_win_text;
    public Texture2D info_default, info_hover;
	/// <summary>
	/// GUI rectangles in a fixed 640x480 layout, set in Awake.
	/// </summary>
	private Rect bigRect, menuRect, retryRect, textRect, infoRect;

    public Texture2D lose_text_dk, lose_text_eng;
    public Texture2D retry_big_default, retry_big_hover;
    private Texture2D picked_lose_text;

    private GameObject tornadoPrefab;
	
	
	public static bool canCreateTornado = true;
	
	private bool winScreen = false;
	private bool loseScreen = false;

	private Vector3 mousePosition;
	private static bool _youWonThegame = false;
	
	private static int plantsAlive, machinesAlive;
	
	private static TileScript[] tileScripts;
	public static TileController tc;
	
	private Camera cam;

	private Rect fullScreenRect;
	
	/// <summary>
	/// Each true assignment plays the win sound, including repeated ones.
	/// </summary>
	public static bool youWonThegame {
		get { return _youWonThegame; }
		set { 
			if (value) 
				MainAudio.winGame();
			_youWonThegame = value; 
		}
	}
	
	private static bool _youLostThegame = false;
	public static bool youLostThegame {
		get { return _youLostThegame; }
		set { 
			if (value) 
				MainAudio.loseGame();
			_youLostThegame = value; 
		}
	}
	
	/// <summary>
	/// A hovered rect equal to one of these does not call returnFunction. The default list holds
	/// one empty Rect.
	/// </summary>
	public static Rect[] RectExceptions = new Rect[] {new Rect(), };
	
	public static bool gameNotDecided = true;
	
	
	
	
	/// <summary>
	/// Losing is checked first, so when plants and machines both reach 0 the player loses.
	/// timestamp is updated even when neither count is 0.
	/// </summary>
	public static void didIWinNow() {
		plantsAlive = tc.tileCount[TileType.Plant];
		machinesAlive = tc.tileCount[TileType.Machine];
		if (plantsAlive <= 0) {
			youLostThegame = true;
		} else 
		if (machinesAlive <= 0) {
			youWonThegame = true;
		}
		
		timestamp = Time.time;
	}
	
	static float timestamp = 0;
	
	
	public static TileMovement.Direction movingDirection {
		get {return movingDir;}
	}
	
	void Awake() {
		
		gameSettings = GameSettings.getInstance();
		
		
		cam = Camera.mainCamera;
		if (cam==null) {
			Debug.LogError("Cannot find camera");
		}
		

		
		tc = TileController.getInstance(false);
		
		tornadoPrefab = (GameObject) Resources.Load("Tornado");
		if (tornadoPrefab==null) {
			Debug.LogError("could not load 'Tornado' from Resources");
		}
		
		
		fullScreenRect = new Rect (0, 0, 640, 480);
		
		
		// Any language other than English picks the _dk textures.
		if (gameSettings.selectedLanguage == Language.English) {
			 picked_win_text = win_text_eng;
		} else {
			 picked_win_text = win_text_dk;
		}

		if (gameSettings.selectedLanguage == Language.English) {
			 picked_lose_text = lose_text_eng;
		} else {
			 picked_lose_text = lose_text_dk;
		}

		
		sound = (AudioClip)Resources.Load("Knap");
		
		
		textRect = new Rect(105, 133, 441, 219);
		
		menuRect = new Rect(179, 312, 151, 52);
		
		retryRect = new Rect(396, 310, 55, 54);

		infoRect = new Rect(338, 307, 57, 55);

		bigRect = new Rect(454, 302, 70, 68);
		
	}
	
	/// <summary>
	/// Unity's mouse origin is bottom-left and GUI rects start at the top-left, so Y is flipped.
	/// For example, with a screen height of 480, mouse y 100 becomes GUI y 380.
	/// </summary>
	static public bool isMouseOver(Rect sentRect) {
		return sentRect.Contains(new Vector3(
				Input.mousePosition.x, 
				Screen.height - Input.mousePosition.y, 
				0));
	}
	
	/// <summary>
	/// returnFunction must be assigned before a hovered, non-exception rect reaches this call.
	/// </summary>
	static public bool isMouseOverWithDelegate(Rect sentRect) {
		if (sentRect.Contains(new Vector3(
				Input.mousePosition.x, 
				Screen.height - Input.mousePosition.y, 
				0))) {
			bool success = false;
			foreach(Rect rect in RectExceptions) { success = sentRect == rect; if (success) break;}
			if (!success)
				returnFunction(sentRect);
			return true;
		}
		return false;
	}
	
	void OnGUI() {
		
		// The system cursor is shown by default each GUI pass and hidden only while a custom
		// cursor is drawn.
		Screen.showCursor = true;
				
		TutorialScript.tornadoCursorDeniged = false;
		
		// Active only with at least PRICE (25) cloud power and no tornado cooldown running. For
		// example, 24.9 power draws the inactive texture and tells the tutorial the cursor is
		// denied.
		drawTornadoActiveCursor = Cloud.cloudPower >= GameController.PRICE && canCreateTornado;
		if (tornadoEligible) {
			Screen.showCursor = false;
			
			Rect rect = new Rect(Input.mousePosition.x-45, Screen.height-Input.mousePosition.y-65, 75, 75);
			
			GUI.depth = 0;
			
			GUI.DrawTexture(rect, drawTornadoActiveCursor ? tornadoCursor : tornadoCursorInactive);
			TutorialScript.tornadoCursorDeniged = !drawTornadoActiveCursor;
		}
		
		if (drawMoveCursor && moveCursor1 != null && moveCursor2 != null) {
			Screen.showCursor = false;
			
			int oneSide = 10;
			
			// Uses the position saved at the button press, so the two arrows stay where the drag
			// began, 25 pixels above and below it.
			Rect rect1 = new Rect(mousePosition.x-15, Screen.height-mousePosition.y-15-oneSide, 30, 30);
			Rect rect2 = new Rect(mousePosition.x-15, Screen.height-mousePosition.y+15+oneSide, 30, 30);
			
			GUI.depth = 0;
			
			GUI.DrawTexture(rect1, moveCursor1);
			GUI.DrawTexture(rect2, moveCursor2);
		}
		
		
		// On level4 no win screen is drawn, because Update loads the outro instead.
		if (winScreen && Application.loadedLevelName != "level4") { 
			GUI.DrawTexture(fullScreenRect, bg);

		    GUI.DrawTexture(textRect, picked_win_text);
		
			
			if (isMouseOver(menuRect)) { GUI.DrawTexture(menuRect, menu_hover);}
			else { GUI.DrawTexture(menuRect, menu_default);}
			if (Application.loadedLevelName != "random") {
				if (isMouseOver(retryRect)) { GUI.DrawTexture(retryRect, retry_hover);}
				else { GUI.DrawTexture(retryRect, retry_default);}
			}
			
			if (isMouseOver(bigRect)) { GUI.DrawTexture(bigRect, foreward_big_hover);}
			else { GUI.DrawTexture(bigRect, foreward_big_default);}
			
			// Showing the win screen unlocks the next level. This repeats every GUI pass, which is
			// harmless because the setters only raise the level.
			if (Application.loadedLevelName == "level1") GameSettings.level2unlocked = true;
			else if (Application.loadedLevelName == "level2") GameSettings.level3unlocked = true;
			else if (Application.loadedLevelName == "level3") GameSettings.level4unlocked = true;
			
		}
		else if (loseScreen) {
			GUI.DrawTexture(fullScreenRect, bg);

		    GUI.DrawTexture(textRect, picked_lose_text);
		
			if (isMouseOver(menuRect)) { GUI.DrawTexture(menuRect, menu_hover);}
			else { GUI.DrawTexture(menuRect, menu_default);}
			if (isMouseOver(bigRect)) { GUI.DrawTexture(bigRect, retry_big_hover);}
			else { GUI.DrawTexture(bigRect, retry_big_default);}
		}
	}
	void Update() {
		if (winScreen) {
			// Winning level4 unlocks the random level. Winning level4 or sandbox loads the outro.
			if (Application.loadedLevelName == "level4") {
				GameSettings.levelRandomUnlocked = true;
				Application.LoadLevel("outro");
			}
			if (Application.loadedLevelName == "sandbox") {
				Application.LoadLevel("outro");
			}
			
			if (isMouseOver(menuRect)) {
				if (Input.GetButtonUp("Fire1")) {
					AudioLoader.playSound(sound);
					Menu.goToScreen("menu");
				}
			} else	
			if (isMouseOver(bigRect)) {
				// On a regular level, the forward button loads the next build index. On the random
				// level it reloads "random".
				if (Input.GetButtonUp("Fire1") && Application.loadedLevelName != "random") {
					AudioLoader.playSound(sound);
					Application.LoadLevel(Application.loadedLevel + 1);
				} else if (Input.GetButtonUp("Fire1")) {
					AudioLoader.playSound(sound);
					Application.LoadLevel("random");
				}
			} else {	
			if (isMouseOver(retryRect) && Application.loadedLevelName != "random") {
				// kun 1 af dem vil kunne trykkes så ok
				if (Input.GetButtonUp("Fire1")) {
					AudioLoader.playSound(sound);
					Menu.goToScreen("retry");
					}
				}
			}
		}
		
		if (loseScreen) {
			if (isMouseOver(menuRect)) {
				if (Input.GetButtonUp("Fire1")) {
					AudioLoader.playSound(sound);
					Menu.goToScreen("menu");
				}
			} else	
			if (isMouseOver(bigRect)) {
				if (Input.GetButtonUp("Fire1")) {
					AudioLoader.playSound(sound);
					Menu.goToScreen("retry");
				}
			}
		}
		
		
		
		
		// While a help page is open, a click anywhere advances it page1, page2, page3, then closes
		// it. The else-if keeps the end screens from opening meanwhile.
		if (MainGUI.helpRef != MainGUI.helpReferance.noPage) {
			
			if (isMouseOver(fullScreenRect) && Input.GetButtonUp("Fire1")) {
				AudioLoader.playSound(sound);
				if (MainGUI.helpRef == MainGUI.helpReferance.page1) MainGUI.helpRef = MainGUI.helpReferance.page2;
				else if (MainGUI.helpRef == MainGUI.helpReferance.page2) MainGUI.helpRef = MainGUI.helpReferance.page3;
				else if (MainGUI.helpRef == MainGUI.helpReferance.page3) MainGUI.helpRef = MainGUI.helpReferance.noPage;
			}
			
		}
		
		
		else if (youWonThegame || youLostThegame) {
			if (Application.loadedLevelName != "tutorial") {
				// In the tutorial no end screen opens. Elsewhere it opens on a click, or once
				// TIME_TO_WATCH_THE_FLOW_WHEN_YOU_WIN (8) seconds have passed since didIWinNow.
				if (Input.GetButtonUp("Fire1") || Time.time > timestamp + GameController.TIME_TO_WATCH_THE_FLOW_WHEN_YOU_WIN) {
					if (youWonThegame) winScreen = true;
		        	if (youLostThegame) loseScreen = true;
				}}
		}
		
		
		if (Input.GetKeyDown(KeyCode.Pause) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return)) {
			
			// When pause is ignored, a pause key ends Update for that frame, skipping the mouse
			// handling too.
			if (ignorePauseCall) return;
			
			
			if (!Pause.isGamePaused) {
				Pause.pauseGame(false);
				return;
			}
			Pause.unPauseGame();
		}
		
		
		// While paused, tiles cannot be picked, dragged or released.
		if (Pause.isGamePaused) return;
		
		
		if (Input.GetMouseButtonDown(0)) {
			mousePosition = Input.mousePosition;
			selectedObject = getTileHit();
			if (selectedObject == null) return;
			
			// The raycast hits a child model, and the TileScript sits on its parent.
			tile = selectedObject.transform.parent.GetComponent<TileScript>();
			
			// Pressing a plant starts its sound, its grab animation and the move cursor. A machine
			// tile is only remembered, for the release.
			if (tile.currentType == TileType.Plant) {
				tile.tileSound.BroadcastMessage("StartTileSound");
				((PlantBehaviour)tile.currentBehaviour).plantAnimation.grabPlant();
			}
			if (tile.currentType == TileType.Plant) {
				drawMoveCursor = true;
			}
			return;
			
		} else if (Input.GetMouseButton(0) && tile!=null && tile.currentType == TileType.Plant) {
			
			float mouseMove = Input.GetAxis ("Mouse Y");
			
			// The sign of the Mouse Y delta gives the direction. The raw delta goes to moveTile.
			TileMovement.Direction direction = mouseMove == 0 ? TileMovement.Direction.Still : mouseMove < 0 ? TileMovement.Direction.Down : TileMovement.Direction.Up;
			
			if (mouseMove != 0) TileMovement.moveTile(tile, mouseMove<0?TileMovement.Direction.Down:TileMovement.Direction.Up, mouseMove, 8);
			if (direction != movingDir) {
				movingDir = direction;
				((PlantBehaviour)tile.currentBehaviour).plantAnimation.moveDir(direction);
			}
		}
		if (Input.GetMouseButtonUp(0)) {
			
			if (tile == null) return;
			// createTornado then also requires a machine tile that has a plant neighbour.
			if ( drawTornadoActiveCursor && tornadoEligible) {
				createTornado();
			}
			drawMoveCursor = false;
			if (selectedObject==null) return;
			
			if (tile.currentType == TileType.Plant) {
				((PlantBehaviour)tile.currentBehaviour).plantAnimation.releasePlant();
			}
			// Clearing tile ends the drag branch above until the next press.
			tile.tileSound.BroadcastMessage("StopTileSound");
			tile = null;
			
		}
		
	}
	
	void drawDebug(TileScript ts) {
		foreach (TileScript t in ts.neighbors) {
			Debug.DrawLine(ts.transform.position, t.transform.position, Color.red);
		}
	}
	
	
	
	/// <summary>
	/// Returns only colliders tagged Plant or Machine. A miss or any other tag gives null.
	/// </summary>
	public GameObject getTileHit() {
		
		Ray ray = cam.ScreenPointToRay(Input.mousePosition);
		
		RaycastHit hit = new RaycastHit();
		Physics.Raycast(ray, out hit);

		
		if (hit.collider == null) return null;
		
		if (hit.collider.gameObject.tag != "Plant" && hit.collider.gameObject.tag != "Machine") return null;
		
		return hit.collider.gameObject;
	}
	
	void createTornado() {

		if (tile==null) {
			Debug.LogWarning("Can't create Tornado.. Tile is null");
			return;
		}
		if (tile.currentType!=TileType.Machine) return;
		if (!((MachineBehaviour)tile.currentBehaviour).hasNeighbour(TileType.Plant)) return;
		// Blocks new tornadoes until waitForNewTornado clears the flag WAIT_TORNADO_TIME (2)
		// seconds later.
		canCreateTornado = false;
		
		StartCoroutine(waitForNewTornado());
		
		GameObject go = (GameObject)Instantiate(tornadoPrefab);
		go.transform.parent = tile.transform;
		// The tornado is parented to the machine tile, spawned TORNADO_INIT_POSITION (0, 4.2, 0)
		// above it, and given a random yaw from 0 to 180 degrees.
		go.transform.position = tile.transform.position + GameController.TORNADO_INIT_POSITION;
		go.transform.rotation = Quaternion.Euler(new Vector3(0, UnityEngine.Random.Range(0f, 180f), 0));
		
		TornadoScript tornado = go.GetComponent<TornadoScript>();
		tornado.machineTile = tile;
		tornado.init();
		
		
	}
	
	IEnumerator waitForNewTornado() {
		
		yield return new WaitForSeconds(GameController.WAIT_TORNADO_TIME);
		
		canCreateTornado = true;
		
	}
}
