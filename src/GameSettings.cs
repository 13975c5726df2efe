/*
 * Keeps player settings and progress in static fields, backed by one GameSettings object that
 * survives scene loads. In Awake, a copy that finds another GameSettings already present destroys
 * itself; the kept one records the listener volume, reads language, id and unlock level from
 * PlayerPrefs, copies animation clips from the Machine and Plant resources, resets the per-game
 * static flags and marks itself DontDestroyOnLoad. The unlock setters only ever raise
 * levelUnlocked, and setUpStaticVariables, which runs again after every level load, writes it back
 * to PlayerPrefs. getInstance finds or creates the object on demand.
 */
using UnityEngine;
using System.Collections;

public class GameSettings : MonoBehaviour {
	
	public static float effectAudioListenerVolume;
	/// <summary>
	/// Every assignment to musikMuted calls MainAudio.mute or unMute, even when the value does not
	/// change.
	/// </summary>
	private static bool _musikMuted = false;
	private WELLETIXAnalysis welletixAnalysis;
	public static bool musikMuted {
		get {  return _musikMuted; }
		set {  
			_musikMuted = value; 
			if (value) MainAudio.mute();
			else MainAudio.unMute();
		}
	}
	

	private static bool _effectsMuted = false;

	public static bool effectsMuted {
		get {return _effectsMuted;}
		set {
			
			if (value) {
				// The current listener volume is saved before muting so unmuting can restore it.
				if (!_effectsMuted) effectAudioListenerVolume = AudioListener.volume;
				AudioListener.volume = 0;
			} else {
				// Unmuting restores the volume saved when muting began, or the one Awake recorded
				// if effects were never muted.
				AudioListener.volume = effectAudioListenerVolume;
			}
			_effectsMuted = value;
		}
	}
	
	
	private Language _selectedLanguage = Language.English;
	
	
	/// <summary>
	/// Highest unlocked level, from 1 to 5, where 5 stands for the random level. Only the setters
	/// below raise it, and getPrefs overwrites it with the stored value.
	/// </summary>
	private static int levelUnlocked = 1;

	public static bool _level2unlocked = false;
	public static bool level2unlocked {
		get {return _level2unlocked;}
		set {
			 _level2unlocked = value; 
			 // For example, setting level2unlocked to true while levelUnlocked is 1 raises it to
			 // 2. Setting false never lowers it.
			 if (levelUnlocked < 2 && value) levelUnlocked = 2;
		 }
	}
	
	public static bool _level3unlocked = false;
	public static bool level3unlocked {
		get {return _level3unlocked;}
		set {
			 _level3unlocked = value; 
			 if (levelUnlocked < 3 && value) levelUnlocked = 3;
		 }
	}
	
	public static bool _level4unlocked = false;
	public static bool level4unlocked {
		get {return _level4unlocked;}
		set {
			 _level4unlocked = value; 
			 if (levelUnlocked < 4 && value) levelUnlocked = 4;
		 }
	}
	
	public static bool _levelRandomUnlocked = false;
	public static bool levelRandomUnlocked {
		get {return _levelRandomUnlocked;}
		set {
			 _levelRandomUnlocked = value; 
			 if (levelUnlocked < 5 && value) levelUnlocked = 5;
		 }
	}
	
	
	void Start() {
		StartCoroutine(delayCall(1f));
	}
	
	/// <summary>
	/// The "Start" log entry is sent one second after Start.
	/// </summary>
	IEnumerator delayCall(float amount) {
		yield return new WaitForSeconds(amount);
		 WELLETIXAnalysis.logData(id, "Start");
	}
	
	void Update() {
	}
	
	
	
	public static GameSettings instance;
	
	int counter = 0;
	
	public static bool haveSpecial1 = false;
	
	public int id = -1;

	public Language selectedLanguage{ 
		get{ return _selectedLanguage; } 
		set { 
			_selectedLanguage = value; 
			PlayerPrefs.SetString("language", value.ToString());
		}
	}
	
	
	void OnApplicationQuit() {
		WELLETIXAnalysis.logData(id, "OnApplicationQuit");
	}
	
	/// <summary>
	/// An empty stored language keeps English. A stored name that is not a Language member makes
	/// Enum.Parse throw.
	/// </summary>
	public void getPrefs() {
		string language = PlayerPrefs.GetString("language");
		if (!string.IsNullOrEmpty(language))
			_selectedLanguage = (Language) System.Enum.Parse(typeof(Language), language); 
		
		// On the first run a random id is drawn and stored, so later runs read back the same id.
		id = PlayerPrefs.GetInt("id", Random.Range(0, int.MaxValue));
		PlayerPrefs.SetInt("id", id);
		
		levelUnlocked = PlayerPrefs.GetInt("levelUnlocked", 1);
		
		// The goto chain falls through the lower cases, so a stored 4 sets the level4, level3 and
		// level2 flags. A stored 1 or any other value sets none.
		switch (levelUnlocked) {
		case 5:
			levelRandomUnlocked = true;
			goto case 4;
		case 4:
			level4unlocked = true;
			goto case 3;
		case 3:
			level3unlocked = true;
			goto case 2;
		case 2:
			level2unlocked = true;
			break;
		}
	}
	
	
	/// <summary>
	/// Lookup order: the cached static, then a scene search, then a newly created holder object.
	/// </summary>
	public static GameSettings getInstance() {
		if (instance == null) {
			instance = FindObjectOfType(typeof(GameSettings)) as GameSettings;
		}
		
   		if (instance == null) {
			Debug.LogWarning ("No GameSettings object found in your scene. Im adding one now, but add this manual next time :)");
			instance = createInstance();
		}
		
		return instance;
	}
	
	
     	
	private static GameSettings createInstance() {
		GameObject holder = new GameObject();
		holder.name = "GameSettings";
		return holder.AddComponent<GameSettings>();
	}
	
	
	void Awake() {	
		GameSettings[] instances = FindObjectsOfType(typeof(GameSettings)) as GameSettings[];
		if (instances.Length > 1) {
			Debug.LogWarning("Trying to instantiate GameSettings but it is already in the scene! deleting this one");
			Destroy(gameObject);
			return;
		}
		effectAudioListenerVolume = AudioListener.volume;
		_effectsMuted = false;
		getPrefs();
		// Copies every clip from each prefab's Model child into Animation components on child
		// objects, so the clips live as long as this object does.
		saveAnimations();
		setUpStaticVariables();
		
		WELLETIXAnalysis.logData(id, "Awake");
		DontDestroyOnLoad(gameObject);
	}
	
	void saveAnimations() {
		
		//load machine
		 Animation machineAnimationHolder = new GameObject() {
			transform = { parent = gameObject.transform },
			name = "MachineAnimationHolder"
		}.AddComponent<Animation>();
		
		GameObject loadedMachine = (GameObject) Resources.Load("Machine");
		
		Animation mm = loadedMachine.transform.FindChild("Model").animation;
		
		foreach (AnimationState state in mm) {
			machineAnimationHolder.AddClip(state.clip, state.name);
		}
		
		//load plant
		 Animation PlantAnimationHolder = new GameObject() {
			transform = { parent = gameObject.transform },
			name = "PlantAnimationHolder"
		}.AddComponent<Animation>();
		
		GameObject loadedPlant = (GameObject) Resources.Load("Plant");
		
		Animation plant = loadedPlant.transform.FindChild("Model").animation;
		
		foreach (AnimationState state in plant) {
			PlantAnimationHolder.AddClip(state.clip, state.name);
		}
		
		
	}
	
	/// <summary>
	/// Runs after each scene load, so the win/lose flags and cloud power start fresh in every
	/// level.
	/// </summary>
	void OnLevelWasLoaded(int level) {
		setUpStaticVariables();
		
		WELLETIXAnalysis.logData(id, "");
	}
	
	/// <summary>
	/// Also saves levelUnlocked, so unlocks earned during a level are written to PlayerPrefs when
	/// the next scene loads.
	/// </summary>
	void setUpStaticVariables() {
		InputController.youWonThegame = false;
		InputController.youLostThegame = false;
		InputController.gameNotDecided = true;
		InputController.ignorePauseCall = false;
		Cloud.cloudPower = 0;
		
		
		InputController.youWonThegame = false;
		InputController.youLostThegame = false;
		InputController.gameNotDecided = true;
		
		PlayerPrefs.SetInt("levelUnlocked", levelUnlocked);
	}
	
	
	
	
}
