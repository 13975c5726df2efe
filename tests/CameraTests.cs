/*
 * Drives the camera rig through simulated frames and input and checks where the camera and its
 * target end up. Most tests start from rig(), which builds a camera with CameraCreation on a reset
 * engine with the mouse at the centre of the 640 by 480 screen. They then enable one module on its
 * CameraScript, feed scroll, keys or mouse moves through Input, advance time with Play.seconds,
 * and compare positions, angles, distances, GUI draws or logged messages. The level1 tests instead
 * load the host's scene and work on Camera.main or the CameraTargetControl object.
 */
using UnityEngine;
using Xunit;

// The camera rig (CameraCreation, CameraScript), its modules, and the keyboard camera.
public class CameraTests
{
	// A camera made as the game makes one: at the origin, its target 10 ahead, the mouse mid-screen.
	static CameraScript rig()
	{
		Play.fresh();
		// A centred mouse keeps edge panning still until a test moves the mouse.
		Play.mouse(new Vector3(320, 240));
		return CameraCreation.createNewCamera("Cam").GetComponent<CameraScript>();
	}

	/// <summary>
	/// Once the camera has settled, the scroll, zoom and trigger tests read this as the camera's
	/// current distance setting.
	/// </summary>
	static float dist(CameraScript cs) { return Vector3.Distance(cs.transform.position, cs.targetTransform.position); }

	/// <summary>
	/// Passes when the two points are closer than eps, 0.05 by default; on failure the message
	/// shows both vectors.
	/// </summary>
	static void near(Vector3 expected, Vector3 actual, float eps = 0.05f)
	{
		Assert.True(Vector3.Distance(expected, actual) < eps, expected + " != " + actual);
	}

	/// <summary>
	/// The GUI.draws checks match draws by this name; the size is 10 by 10 unless given.
	/// </summary>
	static Texture2D tex(string name, int w = 10, int h = 10) { return new Texture2D { name = name, width = w, height = h }; }

	/// <summary>
	/// Serves as a wall or a crosshair target; it has no renderer until a test adds one.
	/// </summary>
	static GameObject box(Vector3 at)
	{
		GameObject go = new GameObject("Box");
		go.AddComponent<BoxCollider>();
		go.transform.position = at;
		return go;
	}

	// A trigger zone of the shape that takes the camera to 12 in 1 s, and a collider on the target to enter it.
	static GameObject triggerZone(CameraScript cs, System.Type shape)
	{
		// The zone is named after the collider type, and that name is how GameObject.Find gets it
		// back.
		cs.cameraTrigger.createTriggerObject(shape);
		GameObject zone = GameObject.Find("CameraTrigger_" + shape.Name);
		TriggerScript trigger = zone.GetComponent<TriggerScript>();
		// updateCameraList fills settingsList, so entry 0 exists before its distance and time are
		// set.
		trigger.updateCameraList();
		trigger.settingsList[0].distance = 12;
		trigger.settingsList[0].interpolateInTime = 1;
		// Gives the target a collider so that the zone's trigger can register it entering.
		cs.targetTransform.gameObject.AddComponent<SphereCollider>();
		return zone;
	}

	// Holds a mouse button, moves the mouse to the point and lets go.
	static void drag(int button, Vector3 to)
	{
		// The frame with the button down before the move registers the press at the start point,
		// and the frame after release lets the up event be seen.
		Input.setMouseButton(button, true);
		Play.seconds(0.02f);
		Play.mouse(to);
		Play.seconds(0.04f);
		Input.setMouseButton(button, false);
		Play.seconds(0.02f);
	}

	static void hold(KeyCode key, float s)
	{
		// The key is held for s seconds, then one frame runs with it up, so the effect covers only
		// the held time.
		Input.setKey(key, true);
		Play.seconds(s);
		Input.setKey(key, false);
		Play.seconds(0.02f);
	}

	[Fact]
	public void cameraRigPlacesTheCameraBehindItsTarget()
	{
		CameraScript cs = rig();
		Assert.NotNull(cs.GetComponent<Camera>());
		Assert.Equal("CamTarget", cs.targetTransform.name);
		Assert.NotNull(cs.targetTransform.GetComponent<CameraTargetScript>());
		// After one frame the camera sits at (0, 0, -10), 20 from the target at (0, 0, 10), the
		// distance the trigger tests also return to.
		Play.seconds(0.02f);
		near(new Vector3(0, 0, -10), cs.transform.position);
		GameObject other = new GameObject("Other");
		other.AddComponent<Camera>();
		// On a camera at the origin, appendToCamera puts the new target 20 ahead, and a frame
		// later the camera has not moved.
		CameraScript added = CameraCreation.appendToCamera(other).GetComponent<CameraScript>();
		near(new Vector3(0, 0, 20), added.targetTransform.position);
		Play.seconds(0.02f);
		near(Vector3.zero, other.transform.position);
	}

	[Fact]
	public void controllerScrollsWithinItsDistanceAndClampsPitch()
	{
		CameraScript cs = rig();
		// A scroll of 100 overshoots, so the distance pins at its upper bound of 30; a scroll of
		// -100 pins it at the lower bound of 10.
		Input.setScroll(100);
		Play.seconds(0.02f);
		Assert.Equal(30, dist(cs), 2);
		Input.setScroll(-100);
		Play.seconds(0.02f);
		Assert.Equal(10, dist(cs), 2);
		// With rotate order 2 the expected forward applies pitch 30 outside yaw 40, as
		// Euler(30,0,0) * Euler(0,40,0); composing them the other way round gives a different
		// direction.
		cs.cameraController.selectedRotateOrder = 2;
		cs.cameraController.rotation = new Vector3(30, 40, 0);
		Play.seconds(0.02f);
		near(Quaternion.Euler(30, 0, 0) * Quaternion.Euler(0, 40, 0) * Vector3.forward, cs.transform.forward, 0.01f);
		// A pitch of 120 is requested and the camera settles at 85; two frames pass so that the
		// clamp has taken effect.
		cs.cameraController.rotation = new Vector3(120, 0, 0);
		Play.seconds(0.04f);
		Assert.Equal(85, cs.transform.eulerAngles.x, 1);
	}

	[Fact]
	public void mouseRotationTurnsWithQAndEAndTheRightButton()
	{
		Play.scene("level1");
		Play.mouse(new Vector3(300, 200));
		Play.seconds(0.1f);
		Transform cam = Camera.main.transform;
		float yaw = cam.eulerAngles.y;
		// Holding Q for 0.5 s turns the yaw 25 degrees, which is 50 degrees a second, and E turns
		// it back by the same amount.
		hold(KeyCode.Q, 0.5f);
		Assert.Equal(yaw + 25, cam.eulerAngles.y, 1);
		hold(KeyCode.E, 0.5f);
		Assert.Equal(yaw, cam.eulerAngles.y, 1);
		// A right-button drag of 50 pixels turns the yaw 5 degrees, which is 0.1 degree a pixel.
		drag(1, new Vector3(350, 200));
		Assert.Equal(yaw + 5, cam.eulerAngles.y, 1);
	}

	// level1 running, the mouse still: the keyboard camera's target, CameraTargetControl.
	static Transform keyboardTarget()
	{
		Play.scene("level1");
		Play.mouse(new Vector3(300, 200));
		Play.seconds(0.1f);
		// The target starts at (2, 10, 2), the point the paused test expects it to keep.
		return GameObject.Find("CameraTargetControl").transform;
	}

	[Fact]
	public void keyboardCameraMovesItsTargetInsideTheLimit()
	{
		Transform target = keyboardTarget();
		Vector3 tileBefore = Play.onScreen(Play.tile(0, 0));
		// W held for 0.5 s moves the target 5 along z, from z 2 to z 7, at 10 units a second, and
		// tile (0,0) then appears more than 50 pixels lower on screen.
		hold(KeyCode.W, 0.5f);
		near(new Vector3(2, 10, 7), target.position, 0.3f);
		Assert.True(Play.onScreen(Play.tile(0, 0)).y < tileBefore.y - 50);
		// At that speed, two seconds forward and two seconds left would each cover 20 units, but
		// the target stops at z 12 and x -8.
		hold(KeyCode.UpArrow, 2);
		hold(KeyCode.A, 2);
		near(new Vector3(-8, 10, 12), target.position);
		// The mouse was left at (300, 200), so this middle drag is 50 pixels left and 50 up, and
		// it moves the target from (-8, 12) to (-3, 7) in x and z.
		drag(2, new Vector3(250, 250));
		near(new Vector3(-3, 10, 7), target.position);
		// The default damping divides a drag of 50 pixels down to a twentieth of a unit.
		target.GetComponent<KeyboardController>().mouseDamping = 10000;
		drag(2, new Vector3(200, 300));
		near(new Vector3(-2.95f, 10, 6.95f), target.position, 0.01f);
	}

	[Fact]
	public void panMovesTheTargetAtTheScreenEdges()
	{
		CameraScript cs = rig();
		cs.cameraPan.enabled = true;
		// With the mouse centred, the target stays at (0, 0, 10) over the half second.
		Play.seconds(0.5f);
		near(new Vector3(0, 0, 10), cs.targetTransform.position);
		// The point (630, 470) is 310 right of and 230 above the centre; the plain pan moves
		// diagonally 5 units in 0.5 s, which is 5/√2 ≈ 3.54 on each of x and z.
		Play.mouse(new Vector3(630, 470));
		Play.seconds(0.5f);
		near(new Vector3(3.54f, 0, 13.54f), cs.targetTransform.position, 0.2f);
		// The dynamic pan instead moves 5 units along the mouse's offset (310, 230), with the
		// expectation dividing by 386.2 as that offset's length.
		cs.cameraPan._dynamic = cs.cameraPan.setDynamic(true);
		// The target goes back to its start, so both pans are measured from the same point.
		cs.targetTransform.position = new Vector3(0, 0, 10);
		Play.seconds(0.5f);
		near(new Vector3(5 * 310 / 386.2f, 0, 10 + 5 * 230 / 386.2f), cs.targetTransform.position, 0.2f);
	}

	[Fact]
	public void zoomScrollsAndZoomsForAWhileThenReturns()
	{
		CameraScript cs = rig();
		CameraZoom zoom = cs.cameraZoom;
		zoom.enabled = true;
		zoom.useMouseScroll = true;
		zoom.maxZoomSpeed = 100;
		// With zoom enabled the camera is 3 from its target after one frame, and one scroll step
		// brings it to 2.
		Play.seconds(0.02f);
		Assert.Equal(3, dist(cs), 2);
		Input.setScroll(1);
		Play.seconds(0.04f);
		Assert.Equal(2, dist(cs), 2);
		zoom.startTimeBasedZoomAndReturn(8, 1, 1);
		// A second zoom started while the timed one runs is refused with a busy message, so the
		// zoom to 8 carries on.
		zoom.startTimeBasedZoom(5, 1);
		Assert.Contains(Debug.messages, m => m.Contains("the zoom class is busy"));
		// After 1.1 s the 1 s zoom has reached 8; the next 2.5 s cover the 1 s hold and the 1 s
		// return to 2, the distance before the zoom began.
		Play.seconds(1.1f);
		Assert.Equal(8, dist(cs), 1);
		Play.seconds(2.5f);
		Assert.Equal(2, dist(cs), 1);
	}

	[Fact]
	public void shakeRocksTheCameraAndReturns()
	{
		CameraScript cs = rig();
		Play.seconds(0.02f);
		// While the module is disabled, shake only logs this warning.
		cs.shake();
		Assert.Contains("Warning: Could not start shake. Shake is not enabled on camerascript!", Debug.messages);
		cs.cameraShake.enabled = true;
		cs.shake();
		float least = 1;
		// Across 50 frames (1 s), the smallest dot product with the starting forward records the
		// largest tilt; a value below 0.9999 means the camera turned.
		for (int frame = 0; frame < 50; frame++)
		{
			Play.seconds(0.02f);
			least = Mathf.Min(least, Vector3.Dot(cs.transform.forward, Vector3.forward));
		}
		Assert.True(least < 0.9999f);
		Play.seconds(3);
		Assert.True(Vector3.Dot(cs.transform.forward, Vector3.forward) > 0.999f, cs.transform.eulerAngles.ToString());
	}

	[Fact]
	public void recoilKicksThePitchUpAndSettles()
	{
		CameraScript cs = rig();
		cs.cameraRecoil.enabled = true;
		// With displacement at 0, only the pitch is expected to change.
		cs.cameraRecoil.displacement = 0;
		Play.seconds(0.02f);
		cs.cameraRecoil.addRecoil();
		Play.seconds(0.02f);
		// One degree of upward pitch reads as 359 because Euler angles wrap (-1 + 360).
		Assert.Equal(359, cs.transform.eulerAngles.x, 1);
		Play.seconds(10);
		near(Vector3.forward, cs.transform.forward, 0.001f);
	}

	[Fact]
	public void scopeTogglesOnItsKeyWithOffsetAndOverlay()
	{
		CameraScript cs = rig();
		CameraScope scope = cs.cameraScope;
		scope.guiLayer = tex("scope");
		scope.offset = new Vector3(0, 1, 0);
		scope.enabled = true;
		// The "CamZoom Scope" object exists as soon as the module is enabled, before any frame,
		// and it is gone once the module is disabled.
		Assert.NotNull(GameObject.Find("CamZoom Scope"));
		Play.seconds(0.02f);
		Assert.DoesNotContain(GUI.draws, d => d.name == "scope");
		// Mouse1 turns the scope on: its camera's depth goes above the main camera's, it sits at
		// the main camera plus the offset, and the overlay covers the full screen. A second press
		// drops the depth and removes the overlay.
		Play.key(KeyCode.Mouse1);
		Assert.True(scope.scopeCamera.depth > cs.camera.depth);
		near(cs.transform.position + new Vector3(0, 1, 0), scope.scopeCamera.transform.position);
		Assert.Contains(GUI.draws, d => d.name == "scope" && d.rect == new Rect(0, 0, 640, 480));
		Play.key(KeyCode.Mouse1);
		Assert.True(scope.scopeCamera.depth < cs.camera.depth);
		Assert.DoesNotContain(GUI.draws, d => d.name == "scope");
		scope.enabled = false;
		Assert.Null(GameObject.Find("CamZoom Scope"));
	}

	[Fact]
	public void fogFollowsItsModuleAndMode()
	{
		Play.fresh();
		// No rig() is used here. With fog on before creation, the module starts enabled, and
		// toggling the module switches RenderSettings.fog.
		RenderSettings.fog = true;
		CameraFog fog = CameraCreation.createNewCamera("Cam").GetComponent<CameraScript>().cameraFog;
		Assert.True(fog.enabled);
		fog.enabled = false;
		Assert.False(RenderSettings.fog);
		fog.enabled = true;
		Assert.True(RenderSettings.fog);
		// changeFogMode returns the option, which is stored back. Option 2 gives
		// ExponentialSquared, while 7 leaves the mode Linear and logs an error.
		fog.selectedOption = fog.changeFogMode(2);
		Assert.Equal(FogMode.ExponentialSquared, RenderSettings.fogMode);
		fog.selectedOption = fog.changeFogMode(7);
		Assert.Equal(FogMode.Linear, RenderSettings.fogMode);
		Assert.Contains(Debug.messages, m => m.StartsWith("Error: Something went wrong in changing Camera Fog"));
		fog.enabled = false;
	}

	[Fact]
	public void crosshairPicksItsTextureByTagOrLayer()
	{
		CameraScript cs = rig();
		CameraCrosshair ch = cs.cameraCrosshair;
		ch.enabled = true;
		// Slot 0 holds the default texture; addNewTarget adds slot 1, matched by the tag "Machine"
		// or by layer 8.
		ch.crosshairs[0] = tex("default");
		ch.addNewTarget();
		ch.crosshairs[1] = tex("machine");
		ch.assignedLabel[1] = "Machine";
		ch.assignedLayers[1] = 8;
		GameObject target = box(new Vector3(0, 0, 5));
		target.tag = "Machine";
		Play.seconds(0.02f);
		// The box 5 ahead lies on the centre line, and its tag selects the machine crosshair, a 10
		// by 10 texture centred on (320, 240), so its rect starts at (315, 235).
		Assert.Contains(GUI.draws, d => d.name == "machine" && d.rect == new Rect(315, 235, 10, 10));
		// In test mode 1 the tag no longer counts, so the default texture shows until the box is
		// moved onto layer 8.
		ch.testMode = 1;
		Play.seconds(0.02f);
		Assert.Contains(GUI.draws, d => d.name == "default");
		target.layer = 8;
		Play.seconds(0.02f);
		Assert.Contains(GUI.draws, d => d.name == "machine");
		// At (5, 0, 5) the box is off the centre line, so the default texture returns.
		target.transform.position = new Vector3(5, 0, 5);
		Play.seconds(0.02f);
		Assert.Contains(GUI.draws, d => d.name == "default");
	}

	[Fact]
	public void guiSplashShowsFadesAndExpires()
	{
		CameraScript cs = rig();
		CameraGUISplash splash = cs.cameraGUISplash;
		splash.enabled = true;
		// Each splash shows for exactly 1 s and then fades over 2 s.
		splash.showSplashTimeMin = splash.showSplashTimeMax = 1;
		splash.fadeSplashTime = 2;
		splash.addSplash();
		splash.addSplash();
		splash.splashes[0] = tex("splat", 100, 50);
		splash.showSplash(0);
		// The second entry has no texture yet: it shows nothing, and the first stays.
		splash.showSplash(1);
		Play.seconds(0.02f);
		GUI.Draw draw = Assert.Single(GUI.draws, d => d.name == "splat");
		Assert.Equal(100, draw.rect.width);
		Assert.Equal(1, draw.color.a, 2);
		Play.seconds(1.98f);
		// At 2 s the fade is halfway through, so alpha is 0.5; by 3.1 s the splash is gone.
		Assert.Equal(0.5f, Assert.Single(GUI.draws, d => d.name == "splat").color.a, 1);
		Play.seconds(1.1f);
		Assert.DoesNotContain(GUI.draws, d => d.name == "splat");
		// Index 3 is past the two entries, so an out-of-range error is logged.
		splash.showSplash(3);
		Assert.Contains("Error: Out of range: 3", Debug.messages);
	}

	[Fact]
	public void miniMapDrawsItsBox()
	{
		CameraScript cs = rig();
		Play.seconds(0.02f);
		Assert.DoesNotContain(GUI.draws, d => d.kind == "box");
		// The box is drawn only once the module is enabled, at (10, 10) with a size of 200.
		cs.cameraMiniMap.enabled = true;
		Play.seconds(0.02f);
		Assert.Contains(GUI.draws, d => d.kind == "box" && d.rect == new Rect(10, 10, 200, 200));
	}

	[Fact]
	public void triggerZoneBlendsTheCameraInAndBackAndShakes()
	{
		CameraScript cs = rig();
		GameObject zone = triggerZone(cs, typeof(BoxCollider));
		Assert.True(zone.collider.isTrigger);
		zone.GetComponent<TriggerScript>().triggerShake = true;
		// Turned off and on in play, the zone keeps its settings.
		zone.active = false;
		zone.active = true;
		// The zone is parked at z 50 away from the target, so entry happens only when the zone is
		// moved onto the target.
		zone.transform.position = new Vector3(0, 0, 50);
		Play.seconds(0.1f);
		zone.transform.position = cs.targetTransform.position;
		// Halfway through the 1 s blend the distance is 16, midway between 20 and 12; the warning
		// shows that the zone asked for a shake while shake is disabled.
		Play.seconds(0.52f);
		Assert.Equal(16, dist(cs), 1);
		Assert.Contains("Warning: Could not start shake. Shake is not enabled on camerascript!", Debug.messages);
		Play.seconds(0.6f);
		Assert.Equal(12, dist(cs), 1);
		// After leaving, the camera blends back to 20 within 3.1 s.
		zone.transform.position = new Vector3(0, 0, 50);
		Play.seconds(3.1f);
		Assert.Equal(20, dist(cs), 1);
	}

	[Fact]
	public void avoidObstaclesMovesToTheFreePointOrHidesTheWall()
	{
		CameraScript cs = rig();
		CameraAvoidObstacles avoid = cs.cameraAvoidObstacles;
		avoid.enabled = true;
		avoid.useMoveCameraToNearestPoint = avoid.setCameraToNearestPoint(true);
		// The unit box at the origin stands between the camera at z -10 and the target at z 10,
		// and the camera moves to z 0.5, the box face that looks toward the target.
		GameObject wall = box(Vector3.zero);
		Renderer look = wall.AddComponent<Renderer>();
		Play.seconds(0.02f);
		near(new Vector3(0, 0, 0.5f), cs.transform.position);
		// With toggle visible on, the camera stays at z -10 and the wall's renderer is hidden
		// instead; once the wall moves off the line, the renderer shows again.
		avoid.useToggleVisible = avoid.setToggleVisible(true);
		Play.seconds(0.02f);
		near(new Vector3(0, 0, -10), cs.transform.position);
		Assert.False(look.enabled);
		wall.transform.position = new Vector3(5, 0, 0);
		Play.seconds(0.02f);
		Assert.True(look.enabled);
	}

	[Fact]
	public void advancedObstacleGizmosDrawTheBoxAndItsBubbles()
	{
		CameraScript cs = rig();
		cs.cameraAvoidObsticlesAdvanced.enabled = true;
		Play.seconds(0.02f);
		// The list is cleared so that only the gizmos from this call are counted.
		Gizmos.shapes.Clear();
		cs.SendMessage("OnDrawGizmosSelected");
		// The 12 lines match the edges of a box, and the 8 wire spheres of radius 1 and 8 solid
		// spheres match its corners.
		Assert.Equal(12, Gizmos.shapes.FindAll(s => s.kind == "line").Count);
		Assert.Equal(8, Gizmos.shapes.FindAll(s => s.kind == "wireSphere" && s.radius == 1).Count);
		Assert.Equal(8, Gizmos.shapes.FindAll(s => s.kind == "sphere").Count);
	}

	[Fact]
	public void oldControllerEasesItsLookTargetAfterTheTarget()
	{
		CameraScript cs = rig();
		cs.cameraControllerOld.enabled = true;
		Play.seconds(0.02f);
		cs.targetTransform.position = new Vector3(5, 0, 10);
		Play.seconds(0.06f);
		// Three frames after the target jumps to x 5, the eased look point is at x 3 and the
		// camera faces that point rather than the target; 0.1 s more carries it to the target.
		near(new Vector3(3, 0, 10), cs.currentTarget);
		near((cs.currentTarget - cs.transform.position).normalized, cs.transform.forward, 0.01f);
		Play.seconds(0.1f);
		near(new Vector3(5, 0, 10), cs.currentTarget);
	}

	// The rules the modules rest on.

	[Fact]
	public void panOffscreenOnlyWhenAllowed()
	{
		CameraScript cs = rig();
		cs.cameraPan.enabled = true;
		// The screen is 640 wide, so x 700 is off it; pan ignores the mouse there until offscreen
		// is set, and then moves the target 2 units in 0.2 s.
		Play.mouse(new Vector3(700, 240));
		Play.seconds(0.2f);
		near(new Vector3(0, 0, 10), cs.targetTransform.position);
		cs.cameraPan.offscreen = true;
		Play.seconds(0.2f);
		near(new Vector3(2, 0, 10), cs.targetTransform.position);
	}

	[Fact]
	public void mouseRotationKeepsPitchWithin30OfItsStart()
	{
		Play.scene("level1");
		Play.mouse(new Vector3(300, 400));
		Play.seconds(0.1f);
		Input.setMouseButton(1, true);
		// The right-button drag runs 390 pixels down in steps of 10; at 0.1 degree a pixel that
		// would be 39 degrees, but the pitch stops at 79.
		for (int y = 390; y >= 0; y -= 10)
		{
			Play.mouse(new Vector3(300, y));
			Play.seconds(0.02f);
		}
		Input.setMouseButton(1, false);
		Play.seconds(0.02f);
		Assert.Equal(79, Camera.main.transform.eulerAngles.x, 1);
	}

	[Fact]
	public void triggerReenteredWhileLeavingStillReturnsToTheFirstView()
	{
		CameraScript cs = rig();
		GameObject zone = triggerZone(cs, typeof(SphereCollider));
		zone.transform.position = cs.targetTransform.position;
		Play.seconds(1.1f);
		zone.transform.position = new Vector3(0, 0, 50);
		// One second into leaving, the distance lies between 13 and 19, partway back.
		Play.seconds(1);
		Assert.InRange(dist(cs), 13, 19);
		// After re-entering and leaving again, the camera still returns to 20, not to the partway
		// distance it had when it re-entered.
		zone.transform.position = cs.targetTransform.position;
		Play.seconds(1.1f);
		zone.transform.position = new Vector3(0, 0, 50);
		Play.seconds(3.1f);
		Assert.Equal(20, dist(cs), 1);
	}

	[Fact]
	public void keyboardCameraStandsStillWhilePaused()
	{
		Transform target = keyboardTarget();
		Pause.pauseGame(true);
		Input.setMouseButton(2, true);
		// While paused, a middle drag of 20 right and 20 up leaves the target at its start.
		Play.mouse(new Vector3(320, 220));
		Play.seconds(0.04f);
		near(new Vector3(2, 10, 2), target.position);
	}
}
