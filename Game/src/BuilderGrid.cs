/*
 * Builds a grid of collider squares as child objects and keeps, in a parallel array, which Shape
 * occupies each cell. Cell index i maps to column i % gridWidth and row i / gridWidth, laid out
 * rightward and downward from this transform. For example, with gridWidth 3, i = 5 gives cell (2,
 * 1) at local position (2 * gridSquareWidth, -gridSquareHeight). ShapeDrag writes placements
 * through AddShape and RemoveShape, and assigns sd in its Start; ClearGrid and AssembleShape call
 * back through sd, so they need that to have happened first.
 */
using UnityEngine;

public class BuilderGrid : MonoBehaviour
{
    public int gridWidth;
    public int gridHeight;
    public float gridSquareWidth;
    public float gridSquareHeight;

    /// <summary>
    /// Indexed [x, y] and allocated only in Start, so none of the methods below can be used before
    /// Start has run.
    /// </summary>
    public Shape[,] grid;

    /// <summary>
    /// With both margins at zero, each collider is exactly one cell in size.
    /// </summary>
    private float colliderMarginWidth = 0f;
    private float colliderMarginHeight = 0f;

    public bool drawGizmos = true;

    public ShapeDrag sd;

    // Start is called before the first frame update
    void Start()
    {
        for(int i = 0; i < gridWidth * gridHeight; i++)
        {
            GameObject square = new GameObject();
            // ShapeDrag.SnapToGridSquare parses the second and third space-separated parts of this
            // name as x and y, so the format must stay "GridSquare x y".
            square.name = "GridSquare " + (i % gridWidth) + " " + Mathf.FloorToInt(i / gridWidth);
            square.transform.parent = transform;
            // The y offset is negated so that row 0 is the top row and later rows go downward.
            square.transform.localPosition = new Vector3((i % gridWidth) * gridSquareWidth, -Mathf.FloorToInt(i / gridWidth) * gridSquareHeight);
            square.tag = "Grid";
            BoxCollider2D bc = square.AddComponent<BoxCollider2D>();
            bc.offset = Vector3.zero;
            bc.size = new Vector3(gridSquareWidth - (colliderMarginWidth * 2), gridSquareHeight - (colliderMarginHeight * 2));
        }

        grid = new Shape[gridWidth, gridHeight];
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Fills the cell only when it is empty and never overwrites, so a false result means the cell
    /// is taken.
    /// </summary>
    public bool AddShape(Shape shape, int _x, int _y)
    {
        if (grid[_x, _y] == null)
        {
            grid[_x, _y] = shape;
            return true;
        }
        return false;
    }

    public Shape ReplaceShape(Shape shape, int _x, int _y)
    {
        Shape tmp = grid[_x,_y];
        grid[_x, _y] = shape;
        return tmp;
    }

    public void RemoveShape(int _x, int _y)
    {
        grid[_x, _y] = null;
    }

    /// <summary>
    /// The source cell is cleared only after the target cell accepts the shape, so a failed move
    /// leaves both cells unchanged.
    /// </summary>
    public bool MoveShape(int fromX, int fromY, int toX, int toY)
    {
        Shape shape = grid[fromX, fromY];
        if (AddShape(shape, toX, toY))
        {
            RemoveShape(fromX, fromY);
            return true;
        }
        return false;
    }

    private void OnDrawGizmos()
    {
        if (!drawGizmos) return;

        for(int i = 0; i < gridWidth * gridHeight; i++)
        {
            Gizmos.DrawWireCube(new Vector3((i % gridWidth) * gridSquareWidth, -Mathf.FloorToInt(i / gridWidth) * gridSquareHeight) + transform.position, new Vector3(gridSquareWidth, gridSquareHeight));
        }
    }

    /// <summary>
    /// Clears only the references in the array; the shape objects stay where they are in the scene.
    /// </summary>
    public void ResetGrid()
    {
        Debug.Log("RESETING");
        for (int y = 0; y < gridHeight; y++)
        {
            for (int x = 0; x < gridWidth; x++)
            {
                RemoveShape(x, y);
            }
        }
    }

    /// <summary>
    /// DropShape skips null cells and clears each dropped shape's cell, so this empties the array
    /// and sends every held shape falling.
    /// </summary>
    public void ClearGrid()
    {
        Debug.Log("CLEARING");
        for (int y = 0; y < gridHeight; y++)
        {
            for (int x = 0; x < gridWidth; x++)
            {
                sd.DropShape(grid[x, y]);
            }
        }
    }

    public void AssembleShape()
    {
        // The AddComponent call runs Shape.Awake immediately, which sets the state to Moving. The
        // InitDrop and Drop assignments after it override that.
        GameObject shape = new GameObject();
        shape.transform.position = transform.position;
        Shape complexShape = shape.AddComponent<Shape>();
        complexShape.InitDrop();
        complexShape.state = Shape.State.Drop;
        // The loop assumes that the first nine children are the grid squares of a 3x3 grid. The
        // true argument keeps each piece's world position while it moves to the new parent.
        for(int i = 0; i < 9; i++)
        {
            Debug.Log(i);
            if(transform.GetChild(i).childCount > 0)
            {
                transform.GetChild(i).GetChild(0).SetParent(shape.transform, true);
            }
        }
        sd.ResetShapeTool();
        sd.ResetPickupShape();
    }
}
