/*
 * Runs the tutorial as a state machine. Update checks the current step's goal every frame and
 * moves ts forward, while OnGUI draws that step's tip image from tur and the forward and back
 * buttons. Each step does its setup once while firstRunEveryNewState is true, then waits for
 * taskCompleted. That flag is set either by Update's own checks (camera turned, tile placed, flow
 * or power reached) or by a button in OnGUI. Steps act on the world directly: they pause and
 * unpause the game, change named tiles, zero Cloud.cloudPower and heal the tutorial tiles. The
 * back button opens a review mode for paging through earlier tips, and doTheMove slides the tip
 * panel down and back up whenever a new step starts.
 */
using UnityEngine;

public class TutorialScript: MonoBehaviour {
	/// <summary>
	/// Steps in order. For t1 to t13, a step's int value minus one is the index of its tip in tur:
	/// t1 shows tur[0] and t13 shows tur[12].
	/// </summary>
	public enum TutorialState {
		t0,
		t1,
		t2,
		t3,
		t4,
		t5,
		t6,
		t7,
		t8,
		t9,
		t10,
		t11,
		t12,
		t13,
		t14,
		t15};
	public AudioClip completed;
	private TutorialState ts;
	private TutorialState tShow;
	/// <summary>
	/// Index into tur of the tip shown in review mode. OnGUI only moves it between 0 and (int)ts -
	/// 1.
	/// </summary>
	private int showT;
	public Texture2D back_tut_default;
	public Texture2D back_tut_hover;
	public Texture2D close_default;
	public Texture2D close_hover;
	public Texture2D forward_tut_default;
	public Texture2D forward_tut_hover;
	public Texture2D[] eng;
	public Texture2D[] dan;
	/// <summary>
	/// Tips in the selected language, filled in Start. OnGUI reads indexes up to 12, so the chosen
	/// array needs at least 13 textures.
	/// </summary>
	private Texture2D[] tur;
	
	
	//Lets the first time the state runs be used to set up positions and see when the player has finished a step.
	private bool firstRunEveryNewState = true;
	GameObject theCamera;
	GameObject theCameraTarget;
	Vector3 startCameraPosition;
	float startCameraRotation;
	Vector3 cameraPosition;
	float cameraRotation;
	bool rotationComplete = false;
	bool movedCompleated = false;
	GameObject plantTile;
	//The first is used so not something closed when clicking on the "next" button
	private bool clickokay = true;
	private bool enableBack = true;
	//Is the task completed.
	private bool _taskCompleted;
	
	//This property is static and always true when we want to show the tornado, else the tornadocontroller checks if we should spawn a tornado.
	public static bool showTornado = true;
	
	// Use this for initialization
	public void Start () {

		ts = TutorialState.t0;
		showTornado = false;
		gameSettings = GameSettings.getInstance();
		// Any language other than Danish falls into the default branch with English and uses eng.
		switch (gameSettings.selectedLanguage) {
		case Language.English:
		default:
			int counter = 0;
			// Copies the chosen textures one by one into a new array of the same length, so tur is
			// a separate array from the inspector's.
			tur = new Texture2D[eng.Length];
			foreach (var image in this.eng) {
				tur[counter] = image;
				counter++;
			}
			break;
		case Language.Danish:
			counter = 0;
			tur = new Texture2D[dan.Length];
			foreach (var image in this.dan) {
				tur[counter] = image;
				counter++;
			}
			break;
		}
		TCmr = TileController.getInstance (false);
		// Start ends on t1, so the first Update runs the t1 step.
		ts = TutorialState.t1;
	}
	
	 TileController TCmr;
	private TileScript plant;
	private TileScript machine;

	Rect r;
	Rect nextRect;
	
	
	/// <summary>
	/// Plain wrapper around _taskCompleted; t0 writes the field directly, with the same effect.
	/// </summary>
	private bool taskCompleted {
		get {return _taskCompleted;}
		set {_taskCompleted = value;}
	}
	
	
	private bool spawnARobot =false;
	private FlowObject plantFlow;
	
	/// <summary>
	/// Addes 10 HP to a tile in the tutorial. If the tile dies it stops the tutorial.
	/// </summary>
	public void keepEmAlive(TileScript machine, TileScript plant){
		// Adds 10 to both tiles on each call. Update calls it every frame from t7 to t10, so the
		// total heal grows with frame rate. Both tiles must be non-null.
		machine.currentBehaviour.receiveHeal(10f);
		plant.currentBehaviour.receiveHeal(10f);
	}

	/// <summary>
	/// Addes 10 HP to a tile in the tutorial. If the tile dies it stops the tutorial.
	/// </summary>
	public void keepThisoneAlive(TileScript someTile){
		someTile.currentBehaviour.receiveHeal(10f);
	}
	
	public static bool tornadoCursorDeniged = false;
	
	private GameSettings gameSettings;

	private bool inViewMode = false;
	/// <summary>
	/// Time.time at which t11 first saw the (0 , 3) tile as a plant; 0 means it has not been seen
	/// yet.
	/// </summary>
	private float timestamp = 0f;
	/// <summary>
	/// Pixels that the tip panel and its buttons are pushed down; 0 is the resting place.
	/// </summary>
	private float lowerTipsOffset = 0f;
	
	/// <summary>
	/// Set once Fire1 has been seen fully released during t9, so a press that began in an earlier
	/// step cannot finish t9.
	/// </summary>
	private bool releaseMouseFromStep8Done = false;
	// Update is called once per frame
	public void Update () {
				switch (ts) {
		case TutorialState.t0:{
			if(firstRunEveryNewState){
				Pause.pauseGame(true);
				_taskCompleted = false;
				firstRunEveryNewState = false;
			}else if(taskCompleted){
				ts = TutorialState.t1;
				Pause.unPauseGame();
				firstRunEveryNewState =true;
				inViewMode =false;
			}
			break;
		}
		case TutorialState.t1: {
			if(firstRunEveryNewState){
				Pause.pauseGame(true);
				taskCompleted = false;
				firstRunEveryNewState = false;
				doTheMove = true;
			}else if(taskCompleted){
				ts = TutorialState.t2;
				Pause.unPauseGame();
				firstRunEveryNewState =true;
				inViewMode =false;
			}
			break;
		}
		//Camera rotated
		case TutorialState.t2: {
			if(firstRunEveryNewState){
				firstRunEveryNewState = false;
				taskCompleted = false;
				theCamera = GameObject.Find("Main Camera");
				startCameraRotation = theCamera.transform.rotation.y;
				doTheMove = true;
			}else if (theCamera != null) {
				cameraRotation = theCamera.transform.rotation.y;
				// rotation.y is the quaternion's y component, not an angle in degrees, and a start
				// value of exactly 0 never completes. With a start of 0.30, a reading of 0.55
				// differs by 0.25 and completes the step, while 0.45 does not.
				if (startCameraRotation != 0 && Mathf.Abs(startCameraRotation - cameraRotation) > 0.2f) {
					taskCompleted = true;
				}
			}
			if(taskCompleted){
				ts = TutorialState.t3;
				firstRunEveryNewState =true;
				inViewMode =false;
				AudioLoader.playSound (completed);
			}
			break;
		}
		//Camera moved
		case TutorialState.t3: {
			if(firstRunEveryNewState){
				firstRunEveryNewState = false;
				taskCompleted = false;
				theCameraTarget = GameObject.Find("CameraTargetControl");
				startCameraPosition = theCameraTarget.transform.position;
				doTheMove = true;
			}else if (theCameraTarget != null) {
				cameraPosition = theCameraTarget.transform.position;
				// Both x and z must move more than 0.5 from a non-zero start. From (10, 0, 10),
				// reaching (10.6, 0, 10.2) is not enough, because z changed by only 0.2.
				if (startCameraPosition != Vector3.zero && Mathf.Abs(startCameraPosition.x - cameraPosition.x) > 0.5f && Mathf.Abs(startCameraPosition.z - cameraPosition.z) > 0.5f) {
					taskCompleted = true;
				}
			}
			if(taskCompleted){
				ts = TutorialState.t4;
				firstRunEveryNewState =true;
				inViewMode =false;
				AudioLoader.playSound (completed);
			}
			break;
		}
		//Make power to create a tile
		case TutorialState.t4: {
			if(firstRunEveryNewState){
				taskCompleted = false;
				firstRunEveryNewState = false;
				Pause.pauseGame(true);
				doTheMove = true;
				/* 
				Spawn the plant tile
				*/
				foreach (TileScript tile in TCmr.tiles)
				{
			
					// Tiles are matched by their GameObject name, which holds the coordinates and
					// a type word.
					if (tile.name == "Tile (0 , 0) Neutral")
					{
						tile.changeType(TileType.Plant);
					}	
				}
			}
			TileController.updateFlow(true);
			// cloudPower is held at 0 in every step from t4 to t9, so power cannot build up before
			// t10 asks for it.
			Cloud.cloudPower = 0;
			if(taskCompleted){
				ts = TutorialState.t5;
				Pause.unPauseGame();
				firstRunEveryNewState =true;
				inViewMode =false;
			}
			break;
		}
		//Dragging a plant
		case TutorialState.t5: {
			if(firstRunEveryNewState){
				taskCompleted = false;
				firstRunEveryNewState = false;
				showTornado = true;
				doTheMove =true;
			}
			// Completes as soon as any tile drag direction is reported, or earlier through the
			// next button in OnGUI.
			if (InputController.movingDirection != TileMovement.Direction.Still){
				taskCompleted =true;
			}
			Cloud.cloudPower = 0;
			if(taskCompleted){
				ts = TutorialState.t6;
				firstRunEveryNewState =true;
				inViewMode =false;
			}
			break;
		}
		//Place a plant tile
		case TutorialState.t6: {
			if(firstRunEveryNewState){
				taskCompleted = false;
				firstRunEveryNewState = false;
				doTheMove = true;
			}
			Cloud.cloudPower = 0;
			foreach (TileScript tile in TCmr.tiles)
			{
			
			// The step finishes once a plant exists at (0 , 2). spawnARobot then stays true, so in
			// this pass only (0 , 3) tiles visited after the plant tile become a machine; t7
			// converts a (0 , 3) tile that is still Neutral.
			if (tile.name == "Tile (0 , 2) Plant")
				{
					plant = tile;
					taskCompleted =true;
					spawnARobot =true;
				}
			if ((spawnARobot && tile.name == "Tile (0 , 3) Neutral") || (spawnARobot && tile.name == "Tile (0 , 3) Plant")) {
				tile.changeType(TileType.Machine);
				// The game stays paused from here until t8 begins.
				Pause.pauseGame(true);
				}
			}
			if(taskCompleted){
				ts = TutorialState.t7;
				firstRunEveryNewState =true;
				inViewMode =false;
				AudioLoader.playSound (completed);
			}
			break;
		}
		//Spawn a robot and place
		case TutorialState.t7: {
			if(firstRunEveryNewState){
				taskCompleted = false;
				firstRunEveryNewState = false;
				spawnARobot =true;
				doTheMove = true;
			}
			Cloud.cloudPower = 0;
			foreach (TileScript tile in TCmr.tiles)
			{
			if (spawnARobot && tile.name == "Tile (0 , 3) Neutral")
				{
					tile.changeType(TileType.Machine);
				}
			}
			foreach (TileScript tile in TCmr.tiles)
			{
				// machine is set only once the (0 , 3) tile carries the Machine name. Steps t8 to
				// t10 call keepEmAlive without a null check, so they depend on this lookup having
				// succeeded before t7 ends.
				if (tile.name == "Tile (0 , 3) Machine")
				{
					machine =tile;
				}
			}
			if (machine != null){
				keepEmAlive(machine, plant);
			}
			if(taskCompleted){
				ts = TutorialState.t8;
				firstRunEveryNewState =true;
				inViewMode =false;
			}
			break;
		}
		//Connect  A tile
		case TutorialState.t8: {
			if(firstRunEveryNewState){
				taskCompleted = false;
				firstRunEveryNewState = false;
				Pause.unPauseGame();
				// Needs plant from t6 to have a PlantBehaviour. The flow object is read once here,
				// and its incoming flow must be strictly greater than TUTORIAL_FLOW_REQUERET.
				plantFlow = plant.gameObject.GetComponent<PlantBehaviour>().flowObject;
				doTheMove = true;
			}
			if (plantFlow.getIncomingFlow() > GameController.TUTORIAL_FLOW_REQUERET){
				taskCompleted =true;
			}
			keepEmAlive(machine, plant);
			Cloud.cloudPower = 0;
			if(taskCompleted){
				ts = TutorialState.t9;
				firstRunEveryNewState =true;
				inViewMode =false;
				AudioLoader.playSound (completed);
				}
			break;
		}
		//Move cloud
		case TutorialState.t9: {
			if(firstRunEveryNewState){
				taskCompleted = false;
				firstRunEveryNewState = false;
				doTheMove = true;
			}
			Cloud.cloudPower = 0;
			// The flag becomes true on the first frame Fire1 is neither held nor just released.
			// Only a later release while tornadoCursorDeniged is true finishes the step, so a
			// button held over from the previous step does not count.
			if (!Input.GetButtonUp("Fire1") && !Input.GetButton("Fire1")) {
				releaseMouseFromStep8Done = true;
			}
			if (releaseMouseFromStep8Done && Input.GetButtonUp("Fire1") && tornadoCursorDeniged) {
				taskCompleted = true;
				releaseMouseFromStep8Done = false;
			}
			keepEmAlive(machine, plant);
			if(taskCompleted){
				ts = TutorialState.t10;
				firstRunEveryNewState =true;
				inViewMode =false;
				AudioLoader.playSound (completed);
				}
			break;
		}
		//Power charged
		case TutorialState.t10: {
			if(firstRunEveryNewState){
				taskCompleted = false;
				firstRunEveryNewState = false;
				doTheMove = true;
			}
			// Integer truncation means the step completes once cloudPower reaches PRICE. With
			// PRICE 50, a power of 49 gives 0 and 50 gives 1.
			if (((int)(Cloud.cloudPower / GameController.PRICE))>= 1){
				taskCompleted =true;
			}
			keepEmAlive(machine, plant);
			if(taskCompleted){
				ts = TutorialState.t11;
				firstRunEveryNewState =true;
				inViewMode =false;
				AudioLoader.playSound (completed);
				}
			break;
		}
		//Drain a tile
		case TutorialState.t11:{
			if(firstRunEveryNewState){
				taskCompleted = false;
				firstRunEveryNewState = false;
				doTheMove = true;
			}
			foreach (TileScript tile in TCmr.tiles)
			{
			
			// The first frame a (0 , 3) plant tile exists stores the time, and four seconds later
			// the step completes. The time check sits inside the tile loop, so it repeats for each
			// tile but always gives the same answer.
			if (tile.name == "Tile (0 , 3) Plant" && timestamp ==0f){
					timestamp = Time.time;
				}
			if(timestamp != 0 && timestamp+4 < Time.time){
					taskCompleted =true;
				}
			}
			keepThisoneAlive(plant);
			if(taskCompleted){
				AudioLoader.playSound (completed);
				ts = TutorialState.t12;
				firstRunEveryNewState =true;
				inViewMode =false;
				}
			break;
		}
		//Remove Tile
		case TutorialState.t12:{
			if(firstRunEveryNewState){
				taskCompleted = false;
				firstRunEveryNewState = false;
			}
			
			// nextRect is the button rectangle stored by the latest OnGUI call, so it includes the
			// panel's current slide offset.
			if (InputController.isMouseOver (nextRect) && Input.GetButtonDown("Fire1")) {
				AudioLoader.playSound (InputController.sound);
				taskCompleted = true;
			} 
			if(taskCompleted){
				ts = TutorialState.t13;
				firstRunEveryNewState =true;
				inViewMode =false;
				}
			
			break;
		}
		//Win
		case TutorialState.t13:{
			if(firstRunEveryNewState){
				taskCompleted = false;
				firstRunEveryNewState = false;
			}
			if (InputController.isMouseOver(nextRect) && Input.GetButtonDown("Fire1")) {
				// Clicking next on the final screen loads the scene after the current one in build
				// order. This step never sets taskCompleted.
				Application.LoadLevel (Application.loadedLevel + 1);
			} 
			
			if(taskCompleted){
				ts = TutorialState.t14;
				firstRunEveryNewState =true;
				inViewMode = false;
			}
			break;
		}
		case TutorialState.t14:{
			break;
		}
		default:{
			break;
		}
		}
		// Slide animation: while down is true, the offset grows by LOWERTUTORIALTIPSSPEED each
		// frame until it passes LOWERTUTORIALTIPSDISTANCE. It then shrinks back to 0, where it
		// stops and resets down for the next step. The speed is per frame, not per second.
		if (doTheMove){
			if(lowerTipsOffset >= 0f && down){
				lowerTipsOffset += GameController.LOWERTUTORIALTIPSSPEED;
				if(lowerTipsOffset > GameController.LOWERTUTORIALTIPSDISTANCE){
					down = false;
				}
			}
			if(!down){
				lowerTipsOffset -=GameController.LOWERTUTORIALTIPSSPEED;
				if(lowerTipsOffset <= 0f){
					lowerTipsOffset = 0f;
					doTheMove = false;
					down = true;
				}
			}
		}
	}
	/// <summary>
	/// GUI for the Tutorial stages. Stage swticheh means that parts of the  existing tile has been created.
	/// </summary>
	private bool doTheMove = false;
	/// <summary>
	/// Direction of the slide; true while the panel is moving down.
	/// </summary>
	bool down = true;
	public void OnGUI () {
		// A lower depth draws this GUI on top of OnGUI output with higher depth.
		GUI.depth = -10;
		 // The tip panel is 640x136 at the bottom-left, with the next button at the bottom-right
		 // and the back button 47 pixels to its left. Adding lowerTipsOffset pushes all three
		 // below the screen edge during the slide. r and nextRect are fields because Update tests
		 // clicks against nextRect.
		 r = new Rect (0, Screen.height - 136 + lowerTipsOffset, 640, 136);
		 nextRect = new Rect (Screen.width - 65, Screen.height - 43 + lowerTipsOffset, 42, 43);
		Rect nextRect2 = new Rect (Screen.width - 112, Screen.height - 43 + lowerTipsOffset, 42, 43);
		
		
		
		
		Rect viewRect = new Rect (0, 0, 640, 480);
		
		if (inViewMode) {
			// Tips 0 to 10 go in the bottom panel; 11 and up are the full 640x480 screens of t12
			// and t13.
			if(showT<11){
				GUI.DrawTexture(r,tur[showT]);

			}else{
				GUI.DrawTexture(viewRect,tur[showT]);
			}

			// Forward appears only while an older tip is shown. At t5 the back button sets showT
			// to 4, the current tip. Back lowers it to 3, forward then appears, and clicking it
			// returns to 4, which equals (int)ts - 1 and ends review mode.
			if((int)ts-1 > showT){
				
				if (InputController.isMouseOver(nextRect)) {
					GUI.DrawTexture (nextRect, forward_tut_hover);
					// OnGUI runs several times per frame for layout and repaint events, and
					// GetButtonUp stays true in all of them. clickokay blocks a second step in the
					// same frame until a call without the release resets it.
					if (clickokay) {
						if (Input.GetButtonUp ("Fire1")) {
							AudioLoader.playSound (InputController.sound);
							clickokay = false;
							showT++;
							if ((int)ts - 1 == showT) {
								inViewMode = false;	
							}
						}
					} else if (!Input.GetButtonUp ("Fire1")) {
						clickokay = true;
					}
				} else {
				
					GUI.DrawTexture (nextRect, forward_tut_default);
				}
			}
			if(showT >0){
				
				
				if (InputController.isMouseOver(nextRect2)) {
					GUI.DrawTexture (nextRect2, back_tut_hover);
					if (Input.GetButtonUp("Fire1") && clickokay) {
						AudioLoader.playSound (InputController.sound);
						clickokay=false;
						showT--;
					}else if (!Input.GetButtonUp("Fire1")){
						clickokay = true;
					}
				} else {
					GUI.DrawTexture (nextRect2, back_tut_default);
				}
			}
		}
		
		
		
		if (!inViewMode) {
			switch (ts) {
			case TutorialState.t0: {
				Rect r = new Rect (20, 20, 600, 440);
				// Full-screen start button; clicking it completes t0.
				if (GUI.Button (r, "Start\nTurorial!")) {
					taskCompleted = true;
				}
				break;
			}
			case TutorialState.t1: {
				GUI.DrawTexture (r, tur [0]);
				// Steps t1, t4, t5 and t7 are completed by this next button. t1 reacts to the
				// release of Fire1, the others to the press.
				if (InputController.isMouseOver (nextRect)) {
					GUI.DrawTexture (nextRect, forward_tut_hover);
					if (Input.GetButtonUp ("Fire1")) {		AudioLoader.playSound (InputController.sound);
						taskCompleted = true;
					}
				} else {
					GUI.DrawTexture (nextRect, forward_tut_default);
				}
				break;
			}
			case TutorialState.t2: {
				GUI.DrawTexture (r, tur [1]);
				break;
			}
			case TutorialState.t3: {
				GUI.DrawTexture (r, tur [2]);
				break;
			}
			case TutorialState.t4: {
				GUI.DrawTexture (r, tur [3]);
				if (InputController.isMouseOver (nextRect)) {
					GUI.DrawTexture (nextRect, forward_tut_hover);
					if (Input.GetButtonDown("Fire1")) {		AudioLoader.playSound (InputController.sound);
						taskCompleted = true;
					}
				} else {
					GUI.DrawTexture (nextRect, forward_tut_default);
				}
				break;
			}
			case TutorialState.t5: {
				
				GUI.DrawTexture (r, tur [4]);
				
				if (InputController.isMouseOver (nextRect)) {
					GUI.DrawTexture (nextRect, forward_tut_hover);
					if (Input.GetButtonDown("Fire1")) {		AudioLoader.playSound (InputController.sound);
						taskCompleted = true;
					}
				} else {
					GUI.DrawTexture (nextRect, forward_tut_default);
				}
				break;
			}
			case TutorialState.t6: {
				
				GUI.DrawTexture (r, tur [5]);
				break;
			}
			case TutorialState.t7: {

				GUI.DrawTexture (r, tur [6]);
				if (InputController.isMouseOver (nextRect)) {
					GUI.DrawTexture (nextRect, forward_tut_hover);
					if (Input.GetButtonDown("Fire1")) {		AudioLoader.playSound (InputController.sound);
						taskCompleted = true;
					}
				} else {
					GUI.DrawTexture (nextRect, forward_tut_default);
				}
				break;
			}
			case TutorialState.t8: {
				GUI.DrawTexture (r, tur [7]);
				break;
			}
			case TutorialState.t9: {
				GUI.DrawTexture (r, tur [8]);
				break;
				
			}
			case TutorialState.t10: {
				GUI.DrawTexture (r, tur [9]);
				break;
			}
			case TutorialState.t11: {
				GUI.DrawTexture (r, tur [10]);
				break;
			}
			case TutorialState.t12: {
				r = new Rect (0, 0, 640, 480);
				GUI.DrawTexture (viewRect, tur [11]);
				
				if (InputController.isMouseOver (nextRect)) {
					GUI.DrawTexture (nextRect, forward_tut_hover);
				} else {
					GUI.DrawTexture (nextRect, forward_tut_default);
				}
				break;
			}
			case TutorialState.t13: {
				r = new Rect (0, 0, 640, 480);

				GUI.DrawTexture (viewRect, tur [12]);
				
				if (InputController.isMouseOver (nextRect)) {
					GUI.DrawTexture (nextRect, forward_tut_hover);
				} else {
					GUI.DrawTexture (nextRect, forward_tut_default);
				}
				break;
			}
			
			}
			
			// From t2 on, the back button opens review mode at the current tip (showT = (int)ts -
			// 1). Update clears inViewMode whenever a step completes.
			if ((int)ts >= 2 && enableBack) {
				
				if (InputController.isMouseOver(nextRect2)) {
					GUI.DrawTexture (nextRect2, back_tut_hover);
					if (clickokay) {
						if (Input.GetButtonDown("Fire1")){
							showT = (int)ts -1;
							inViewMode =true;
							clickokay = true;
						}						
					}else{
						clickokay = true;
					}
				} else {
					GUI.DrawTexture (nextRect2, back_tut_default);
				}
			}	
		
		}
		
		
	}		
}
