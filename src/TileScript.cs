/*
 * Drives one grid tile. It keeps the tile's type, a visual child built from a Resources prefab, a
 * behaviour component that matches the type, a neighbour list, and a height held between
 * GameController.MIN_TILEHEIGHT and MAX_TILEHEIGHT. createTile builds a tile and registers it with
 * the TileController before createType sets its type. createType then relies on changeType to swap
 * the prefab, the controller's counts and the behaviour. Awake adds a TileSound object parented to
 * the controller, which destroyTile or cleanUp must remove separately. Several methods drop Ball
 * tiles from neighbour lists.
 */
using UnityEngine;
using System.Collections.Generic;


public class TileScript : MonoBehaviour{
    public const float DEFAULT_BALL_HEIGHT = 10;

    /// <summary> 
    /// Variables for grid-placement and neighbors.
    /// </summary>	
    [SerializeField]
    private int[] _tileGridPosition = new int[2];
    [SerializeField]
    public List<TileScript> neighbors = new List<TileScript>();
    public List<TileScript> sortedNeighbors = new List<TileScript>();

    /// <summary>
    /// setBehaviourScript replaces this by calling deleteBehaviour on it and adding a fresh
    /// component.
    /// </summary>
    public TileBehaviour currentBehaviour;


    public Transform model;
    public Transform column;
    [SerializeField]
    private TileType _currentType = TileType.NotSetYet;

	/// <summary>
	/// Set in Awake; the height properties set it themselves if it is still null when they run.
	/// </summary>
	private Transform thisTransform;

	/// <summary>
	/// Read back from the transform and clamped in each Update. The tileHeight getter and CompareTo
	/// return it, so it can lag a frame behind a write through tileHeight or tileHeightReal.
	/// </summary>
	public float bufferedHeight;

	[SerializeField]
	private TileController tc;

	[SerializeField]
	private GameObject child;

	/// <summary>
	/// Cleared in every LateUpdate, so a true value set during a frame lasts only until that
	/// frame's LateUpdate.
	/// </summary>
	public bool isMoving = false;

	private float _moveSpeed = 3f;

    public float moveSpeed
    {
		get { return _moveSpeed; }
    }

	public TileSound tileSound;

	public static bool showFlowNumbers = false;

	void Awake(){
		removeBallsFromNeighbors();

		// The sound object is spawned at y 12 and parented to the controller rather than to the
		// tile, so deleting the tile does not take it along; destroyTile and cleanUp remove it.
		GameObject go = Resources.Load("TileSound") as GameObject;
		GameObject goInstance = Instantiate(go, new Vector3(transform.position.x,12,transform.position.z), Quaternion.identity) as GameObject;
		tileSound = goInstance.GetComponent<TileSound>();
		tileSound.setTileScript(this);

        // For tiles from createTile, tc is assigned only after AddComponent returns, and Unity
        // runs Awake inside AddComponent, so here the controller comes from getInstance.
        if (tc == null){
			tc = TileController.getInstance();
        }

		goInstance.transform.parent = tc.transform;
        bufferedHeight = transform.position.y;
        // For a tile from createTile, _currentType is still NotSetYet here, so a NeutralBehaviour
        // is attached; in play mode changeType later replaces it.
        setBehaviourScript(_currentType);

        thisTransform = transform;

        useGUILayout = false;

		// Same clamp as Update, applied once so the tile starts in range before its first frame.
		if (bufferedHeight < GameController.MIN_TILEHEIGHT){
			thisTransform.position = new Vector3(thisTransform.position.x, GameController.MIN_TILEHEIGHT, thisTransform.position.z);
			bufferedHeight = GameController.MIN_TILEHEIGHT;
		}
		if (bufferedHeight > GameController.MAX_TILEHEIGHT){
			thisTransform.position = new Vector3(thisTransform.position.x, GameController.MAX_TILEHEIGHT, thisTransform.position.z);
			bufferedHeight = GameController.MAX_TILEHEIGHT;
		}

		if(currentType != TileType.Ball){
			instantiateTextMesh();
		}




	}

	/// <summary>
	/// Keeps only non-Ball neighbours, whatever this tile's own type. The old list object is
	/// emptied and then replaced, so code holding the old reference sees an empty list.
	/// </summary>
	public void removeBallsFromNeighbors(){
		List<TileScript> newNeighbors = new List<TileScript>();
		foreach(TileScript neighbor in neighbors){
			if(neighbor.currentType == TileType.Ball){
				continue;
			}else{
				newNeighbors.Add(neighbor);
			}
		}
		neighbors.Clear();
		neighbors = new List<TileScript>(newNeighbors);
	}

    // Use this for initialization
    void Start(){
    }

    /// <summary>
    /// bufferedHeight follows the transform every frame. A y outside the limits, for example one
    /// above MAX_TILEHEIGHT, is pulled back to that limit, and the transform is moved there too.
    /// </summary>
    void Update(){
	    bufferedHeight = thisTransform.position.y;
	    if (bufferedHeight < GameController.MIN_TILEHEIGHT){
		    thisTransform.position = new Vector3(thisTransform.position.x, GameController.MIN_TILEHEIGHT, thisTransform.position.z);
		    bufferedHeight = GameController.MIN_TILEHEIGHT;
	    }
	    if (bufferedHeight > GameController.MAX_TILEHEIGHT){
		    thisTransform.position = new Vector3(thisTransform.position.x, GameController.MAX_TILEHEIGHT, thisTransform.position.z);
		    bufferedHeight = GameController.MAX_TILEHEIGHT;
		}
    }

    void LateUpdate(){
		isMoving = false;
    }

    /// <summary>
    /// Rebuilds the visual child for the current type and looks up Model (Plant and Machine only)
    /// and Column (all types but Ball) again; tile counts and the behaviour are left alone.
    /// </summary>
    public void reloadPrefabs(){
        if (child != null)
            DestroyImmediate(child);
        child = Instantiate(getPrefab(_currentType)) as GameObject;
        child.transform.parent = transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localRotation = Quaternion.identity;
        if (currentType == TileType.Plant || currentType == TileType.Machine){
            model = child.transform.FindChild("Model");
            if (model == null)
                Debug.Log("Model is null");
        }
		if(currentType != TileType.Ball){
			column = child.transform.FindChild("Column");
			if(column == null)
				Debug.Log("Column is null "+_currentType);
		}
        SetHideFlagsRecursively(child.transform);
    }

    /// <summary>
    /// Changes the Tile type and sets the correct model
    /// </summary>
    /// <param name="tt"></param>
    public void changeType(TileType tt){
		if (tt == this.currentType)
			return;

        GameObject prefab = getPrefab(tt);
        // With no prefab, the recursive call returns at once through the same-type check above, so
        // the type, the counts and the model do not change.
        if (prefab == null){
            changeType(currentType);
            return;
        }

		// Gets the old and the new type. It must run before _currentType is overwritten below, or
		// both arguments would be tt.
		tc.changeTileCount(currentType, tt);

		if (child != null)
            DestroyImmediate(child);

        child = Instantiate(prefab) as GameObject; 
        child.transform.parent = transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.rotation = transform.rotation;
        // Marks the spawned model and every nested object as not editable in the Inspector.
        SetHideFlagsRecursively(child.transform);
        _currentType = tt;


        if (currentType == TileType.Plant || currentType == TileType.Machine){
            model = child.transform.FindChild("Model");
            if (model == null){
                Debug.LogError("Model is null");
            }
        }

		if(currentType != TileType.Ball){
			column = child.transform.FindChild("Column");
			if(column == null)
				Debug.Log("Column is null");
		}

        // Example: a tile at grid position (3, 5) that becomes Plant is named "Tile (3 , 5)
        // Plant".
        name = "Tile (" + tileGridPosition[0] + " , " + tileGridPosition[1] + ") " + tt.ToString();



        // In edit mode only the model and the name change; the behaviour component is swapped only
        // while playing.
        if (Application.isPlaying)
            setBehaviourScript(tt);
	}

	/// <summary>
	/// The existing behaviour deletes itself first, so the tile carries a single current behaviour.
	/// NotSetYet gets a NeutralBehaviour and Special gets a SpecialTile.
	/// </summary>
	public void setBehaviourScript(TileType tt){
        if (currentBehaviour != null)
            currentBehaviour.deleteBehaviour();

        switch (tt){
            case TileType.Ball:
                currentBehaviour = gameObject.AddComponent<BallBehaviour>();
                break;
            case TileType.Machine:
                currentBehaviour = gameObject.AddComponent<MachineBehaviour>();
                break;
            case TileType.Neutral:
                currentBehaviour = gameObject.AddComponent<NeutralBehaviour>();
                break;
            case TileType.Plant:
                currentBehaviour = gameObject.AddComponent<PlantBehaviour>();
                break;
            case TileType.Special:
                currentBehaviour = gameObject.AddComponent<SpecialTile>();
                break;
            case TileType.NotSetYet:
                currentBehaviour = gameObject.AddComponent<NeutralBehaviour>();
                break;
            default:
                Debug.LogError("Unknown TileType in setBehaviourScript(): " + tt);
                break;
        }

        // Links the new behaviour back to this tile.
        currentBehaviour.init(this);
    }

    /// <summary>
    /// Creates a type without breaking the level
    /// </summary>
    /// <param name="tt"></param>
    public void createType(TileType tt){

        List<TileScript> ballNeighbors = new List<TileScript>();
        // Unlike changeType, a request for the same type logs a warning before returning.
        if (currentType == tt){
            Debug.LogWarning("TileScript.changeType(): Trying to set the tileType to the same");
            return;
        }
        // Before this tile becomes Ball, each neighbour that is already Ball drops this tile from
        // its own list and is remembered here, so the links can be cut on this side after the
        // change.
        if (tt == TileType.Ball){
            foreach (TileScript us in neighbors){
                if (us.currentType == TileType.Ball){
                    ballNeighbors.Add(us);
                    us.neighbors.Remove(this);
                }
            }
        }

        // changeType handles the prefab, counts, name and behaviour; the rest of this method only
        // repairs neighbour links and controller membership.
        changeType(tt);
        if (tt == TileType.Ball){
            foreach (TileScript ts in ballNeighbors){
                neighbors.Remove(ts);
                // A former neighbour that touches no non-Ball tile any more leaves the controller.
                bool touchesNonBall = false;
                foreach (TileScript tus in ts.neighbors){
                    if (tus.currentType != TileType.Ball){

                        touchesNonBall = true;
                    }
                }
                if (touchesNonBall == false){
                    tc.removeTile(ts);
                }
            }
        }

        // In edit mode, a tile that ends up as any type other than Ball is passed to
        // TileController.gotBalls.
        if (TileController.isEditMode && tt != TileType.Ball)
		{
			TileController.gotBalls(this);
        }


    }

    /// <summary>
    /// Sets HideFlag to all gameobjects in the trans argument to HideFlags.NotEditable
    /// </summary>
    /// <param name="trans"></param>
    private void SetHideFlagsRecursively(Transform trans){
        // Sets the flag on this object, then recurses into each child transform, so the whole
        // subtree is covered.
        trans.gameObject.hideFlags = HideFlags.NotEditable;
        foreach (Transform child in trans){
            SetHideFlagsRecursively(child);
        }
    }

    /// <summary>
    /// Returns a prefab for the tiletype
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private GameObject getPrefab(TileType type){
        // Names are Resources paths. NotSetYet and any unlisted type log an error and return null,
        // which changeType treats as no change.
        GameObject prefab = null;
        switch (type){
            case TileType.Ball:
                prefab = Resources.Load("Ball") as GameObject;
                break;
            case TileType.Machine:
                prefab = Resources.Load("Machine") as GameObject;
                break;
            case TileType.Neutral:
                prefab = Resources.Load("Neutral") as GameObject;
                break;
            case TileType.Plant:
                prefab = Resources.Load("Plant") as GameObject;
                break;
            case TileType.Special:
                prefab = Resources.Load("SpecialTile") as GameObject;
                break;
            default:
                Debug.LogError("Unknown TileType in createTile()");
                break;
        }
        return prefab;
    }

    /// <summary>
    /// Creates a new gameobject with a tilescript and the specified setup
    /// </summary>
    /// <param name="gridPosition"></param>
    /// <param name="type"></param>
    /// <returns></returns>
    public static TileScript createTile(int[] gridPosition, TileType type){

        // Order matters: tc and the grid position are set before addTile, and addTile runs before
        // createType, so the controller already holds the tile when changeType updates the type
        // counts. Parenting and placement come last.
        GameObject tile = new GameObject();
        tile.name = "Tile (" + gridPosition[0] + " , " + gridPosition[1] + ") " + type.ToString();
        tile.hideFlags = HideFlags.NotEditable;

        TileScript ts = tile.AddComponent<TileScript>();
        ts.tc = TileController.getInstance();
		// The caller's array is stored as it is, not copied, so later writes to it change the
		// tile's recorded position.
		ts.tileGridPosition = gridPosition;
		ts.tc.addTile(ts);
        ts.createType(type);
		ts.transform.parent = ts.tc.transform;
		// The position comes from the controller's placement for this grid cell and is local to
		// the controller, which is now the parent.
		ts.transform.localPosition = TileController.getTilePlacement(gridPosition);

		return ts;
    }

    private void instantiateTextMesh(){

    }

	/// <summary>
	/// Makes sure that the tile only gets 6 neigbors
	/// </summary>
	/// <param name="neighbor"></param>
	public void setNeighbor(TileScript neighbor){
		// Returns at once if the tile is already listed. A Ball tile never takes a Ball neighbour.
		// A seventh or later neighbour is still added, but a warning is logged.
		foreach(TileScript temp in neighbors){
			if(neighbor == temp)
				return;
		}
		if(!(currentType == TileType.Ball && neighbor.currentType == TileType.Ball))
			neighbors.Add(neighbor);
		if (neighbors.Count > 6)
		{
			Debug.LogWarning("The tile: '" + gameObject.name + "' has more than 6 neighbors! How do?", this);
		}
    }

	/// <summary>
	/// Run when entering edit mode
	/// </summary>
	public void onEnterEditMode(){
		// Shows all children again, including those that onExitEditMode hid on Ball tiles.
		for (int i = 0; i < transform.childCount; i++){
			transform.GetChild(i).gameObject.active = true;
		}
	}
	
	/// <summary>
	/// Run when exiting edit mode
	/// </summary>
	public void onExitEditMode(){
		// Only Ball tiles hide their children when leaving edit mode; other types stay visible.
		if(currentType == TileType.Ball)
		{
			for (int i = 0; i < transform.childCount; i++){
				transform.GetChild(i).gameObject.active = false;
			}
		}
	}

    public TileController tileController{
        set{
            tc = value;
        }
    }
    /// <summary>
    /// Gets and sets the TileScript gridPosition. Contains the X and Y position of the tile in the grid.
    /// </summary>
    public int[] tileGridPosition{
        get { return _tileGridPosition; }
        set { _tileGridPosition = value; }
    }

    /// <summary>
    /// Gets the TileScript current TileType.
    /// </summary>
    public TileType currentType{
        get { return _currentType; }
    }

    /// <summary>
    /// Returns the tile height
    /// </summary>
    public float tileHeight{
        // Returns the height buffered in the last Update or Awake, not the transform's current y.
        get { return bufferedHeight; }
        // Example: a value above MAX_TILEHEIGHT becomes MAX_TILEHEIGHT before it is written.
        // bufferedHeight is not touched here and catches up in the next Update.
        set {
			if (thisTransform == null)
			{
				thisTransform = transform;
			}
			if (value < GameController.MIN_TILEHEIGHT)
				value = GameController.MIN_TILEHEIGHT;
            if (value > GameController.MAX_TILEHEIGHT)
                value = GameController.MAX_TILEHEIGHT;
			thisTransform.position = new Vector3(thisTransform.position.x, value, thisTransform.position.z);
        }
    }

	/// <summary>
	/// Returns the real tile height
	/// </summary>
	public float tileHeightReal
	{
		// Reads the transform directly, so within a frame it can differ from tileHeight.
		get
		{
			if (thisTransform == null)
			{
				thisTransform = transform;
			}
			return thisTransform.position.y;
		}
		// Writes without clamping; the next Update pulls an out-of-range value back to the limit.
		set
		{
			if (thisTransform == null)
			{
				thisTransform = transform;
			}
			thisTransform.position = new Vector3(thisTransform.position.x, value, thisTransform.position.z);
		}
	}

    /// <summary>
    /// After createType the list holds only non-Ball neighbours, so an empty list means no non-Ball
    /// tile is linked to this one.
    /// </summary>
    public void changeToBall(){
        createType(TileType.Ball);

		// if we are the last tile - delete us, prevent GridEditor to become "null" pointer to deleted object
		if (neighbors.Count == 0)
		{
			TileDeleter.DeleteTile(this);
		}
    }

	/// <summary>
	/// Removes the sound object, which lives under the controller, then hands the tile to
	/// TileDeleter.
	/// </summary>
	public void destroyTile()
	{
		Destroy(tileSound.gameObject);
		TileDeleter.DeleteTile(this);
	}

    public void updateTextMesh(string text)
    {
    }

    public void updateTextMesh(float val)
    {
    }

    public void updateTextMesh(int val)
    {
    }

    /// <summary>
    /// Destroys the given tile at once, then reports this tile, not the deleted one, to
    /// TileController.gotBalls.
    /// </summary>
    protected void deleteThis(TileScript deleteTile){
        DestroyImmediate(deleteTile.gameObject);
		TileController.gotBalls(this);
    }

    /// <summary>
    /// Picks a random neighbour index and retries by recursion while the pick is a Ball tile.
    /// Random.Range with int bounds never returns neighbors.Count.
    /// </summary>
    internal TileScript getDirrection(){
        int random = Random.Range(0, neighbors.Count);
        if (neighbors[random].currentType == TileType.Ball)
            return getDirrection();
        else
            return neighbors[random];
    }

    /// <summary>
    /// Ascending by bufferedHeight: a tile at height 2 compared with one at height 5 gives a
    /// negative result, so TileComparer puts lower tiles first.
    /// </summary>
    public int CompareTo(TileScript c2, TileComparer.ComparisonType comparisonType)
    {
        return bufferedHeight.CompareTo(c2.bufferedHeight);
    }

    /// <summary>
    /// Returns the list object itself, so callers such as TornadoScript see later Add and Remove
    /// calls on it.
    /// </summary>
    public List<TileScript> getNeighbors{
        get
        {
            return neighbors;
        }
    }

	/// <summary>
	/// Removes only the sound object and leaves the tile itself in place.
	/// </summary>
	internal void cleanUp()
	{
		Destroy(tileSound.gameObject);
	}
}
