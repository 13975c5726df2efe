/// <summary>
/// Integer metrics of a hex grid laid out in columns of flat-topped hexagons, every odd column
/// shifted down half a cell. x grows with the column i, y with the row j.
/// </summary>
public class HexGridCell {

	private static readonly int[,] EVEN_COLUMN_NEIGHBORS = { {0, -1}, {1, -1}, {1, 0}, {0, 1}, {-1, 0}, {-1, -1} };
	private static readonly int[,] ODD_COLUMN_NEIGHBORS = { {0, -1}, {1, 0}, {1, 1}, {0, 1}, {-1, 1}, {-1, 0} };

	private int radius;
	private int width;
	private int height;
	// Distance between the left edges of two neighbouring columns.
	private int side;

	private int cellI, cellJ;
	// Top left corner of the current cell's bounding box.
	private int cellX, cellY;

	public HexGridCell(int radius){
		this.radius = radius;
		width = 2 * radius;
		height = (int)(radius * System.Math.Sqrt(3));
		side = radius * 3 / 2;
	}

	public void setCellIndex(int i, int j){
		cellI = i;
		cellJ = j;
		cellX = i * side;
		cellY = j * height + (i & 1) * height / 2;
	}

	/// <summary>
	/// Corners clockwise from the top left.
	/// </summary>
	public void computeCorners(int[] xs, int[] ys){
		xs[0] = cellX + width - side;	ys[0] = cellY;
		xs[1] = cellX + side;			ys[1] = cellY;
		xs[2] = cellX + width;			ys[2] = cellY + height / 2;
		xs[3] = cellX + side;			ys[3] = cellY + height;
		xs[4] = cellX + width - side;	ys[4] = cellY + height;
		xs[5] = cellX;					ys[5] = cellY + height / 2;
	}

	public int[] getCenterXY(){
		return new int[] { cellX + radius, cellY + height / 2 };
	}

	/// <summary>
	/// Directions clockwise from above: 0 up, 1 upper right, 2 lower right, 3 down, 4 lower left,
	/// 5 upper left.
	/// </summary>
	public int[] getNeighborId(int dir){
		int[,] offsets = (cellI & 1) == 0 ? EVEN_COLUMN_NEIGHBORS : ODD_COLUMN_NEIGHBORS;
		return new int[] { cellI + offsets[dir, 0], cellJ + offsets[dir, 1] };
	}
}
