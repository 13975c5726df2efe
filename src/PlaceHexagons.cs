/*
 * Instantiates one copy of the hexagon prefab for each ON cell of a 5 by 4 board and logs every
 * neighbour of that cell that is also on the board. A single shared HexGridCell is pointed at each
 * cell with setCellIndex before it is asked for corners, the centre and neighbour ids. The
 * centre's two values become the X and Z of the spawn position, with Y fixed at 0.
 */
using UnityEngine;
public class PlaceHexagons : MonoBehaviour {
	public GameObject hexagon;
	private static int BOARD_WIDTH = 5;
	private static int BOARD_HEIGHT = 4;
	private static int ON = 1;
	private static int NUM_HEX_CORNERS = 6;
	
	private int[, ] cells = { {ON ,ON, ON, ON, ON}, 
								{ON,  ON, ON, ON, ON},
								{ON,  ON, ON, ON, ON},
								{ON,  ON, ON, ON, ON}};
	
	private int[] cornersX = new int[NUM_HEX_CORNERS];
	private int[] cornersY = new int[NUM_HEX_CORNERS];
	
	private static int CELL_RADIUS = 3;
	
	private GameObject[,] hexArray = new GameObject[BOARD_WIDTH,BOARD_HEIGHT];

	private static HexGridCell mCellMetrics = new HexGridCell(CELL_RADIUS);

	private bool isInsideBoard(int i, int j){
		// The range checks come first, and && stops early, so cells is never read with an
		// out-of-range index. For example, (5,0) fails i < BOARD_WIDTH and returns false. Note
		// that cells is indexed [row j, column i], while hexArray is indexed [i, j].
		return ((i >=0 && i< BOARD_WIDTH) && (j>= 0 && j < BOARD_HEIGHT) && (cells[j,i] != 0));

	}
	
	// Use this for initialization
	void Start () {
		for(int j =0; j < BOARD_HEIGHT; j ++){
			for (int i= 0; i < BOARD_WIDTH; i++){
				mCellMetrics.setCellIndex(i,j);

				// Only cells equal to ON (1) get a hexagon. Any other value is skipped, but the
				// cell's index was still set on the shared metrics above.
				if(cells[j,i] == ON)
				{
					mCellMetrics.computeCorners(cornersX, cornersY);
					//centedXY gives the x and z position
					hexArray[i,j] = Instantiate(hexagon, new Vector3(mCellMetrics.getCenterXY()[0],0,mCellMetrics.getCenterXY()[1]),Quaternion.identity) as
					    GameObject;
					// The name carries the column and the row, for example "Cylinder [2,3]" for i
					// = 2 and j = 3.
					hexArray[i,j].name = "Cylinder [" + i.ToString() + "," + j.ToString() + "]";
					// The six corners double as the six neighbour directions, numbered 0 to 5.
					for(int dir = 0; dir < NUM_HEX_CORNERS; dir ++){

						int[] neighbor = mCellMetrics.getNeighborId(dir);
						if(isInsideBoard(neighbor[0],neighbor[1])){

							Debug.Log("Hex: (" + i + "," + j + ") have neighbor: " +  neighbor[0] + "," + neighbor[1]);
						}
						
						
						
					}
					
				}
				
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
