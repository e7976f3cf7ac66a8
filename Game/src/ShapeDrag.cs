/*
 * Turns mouse input into drag and drop. Pressing the button over an interactable collider tagged
 * objectTag picks that piece up, the piece follows the cursor while the button is held, and
 * releasing it either snaps the piece to a grid square or drops it. A snapped piece stays in
 * pickupShape in the Rotating state, and a tool with three buttons (rotate, confirm, drop) appears
 * beside it. Confirming sets the piece to Placed and invokes OnPlaceShape.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ShapeDrag : MonoBehaviour
{
    Camera cam;
    [SerializeField] string objectTag;

    GameObject pickupObject;
    Vector3 positionOffset;
    /// <summary>
    /// Remains set after the mouse is released while a snapped piece waits for a tool button;
    /// pickupObject is cleared at that point.
    /// </summary>
    Shape pickupShape;

    [SerializeField] LayerMask interactableLayers;
    [SerializeField] GameObject shapeTool;
    [SerializeField] BuilderGrid bg;
    public UnityEvent OnPlaceShape;

    // Start is called before the first frame update
    void Start()
    {
        cam = Camera.main;
        shapeTool.SetActive(false);
        // BuilderGrid calls back through this reference when it clears or assembles the grid.
        bg.sd = this;
        if(OnPlaceShape == null)
        OnPlaceShape = new UnityEvent();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (pickupObject == null)
            {
                Vector3 mousePos = cam.ScreenToWorldPoint(Input.mousePosition, Camera.MonoOrStereoscopicEye.Mono);
                Collider2D col = Physics2D.OverlapPoint(mousePos, interactableLayers);
                if (col != null)
                {
                    if (col.transform.tag.Equals(objectTag))
                    {
                        
                        // A snapped piece still waiting on the tool is confirmed where it is
                        // before another piece is taken.
                        if (pickupShape != null)
                            ConfirmPlacement();

                        pickupObject = col.transform.gameObject;
                        pickupShape = col.GetComponent<Shape>();
                        pickupShape.state = Shape.State.PickedUp;
                        // The offset keeps the grab point under the cursor. Its z is zeroed so
                        // that the dragged piece stays on the 2D plane.
                        positionOffset = mousePos - col.transform.position;
                        positionOffset.z = 0;
                        // After retagging, the piece no longer matches objectTag unless objectTag
                        // is itself "Shape", so a piece can be grabbed only once.
                        pickupObject.tag = "Shape";
                        // Draws the dragged piece above everything else. On release its order is
                        // set back to 100, the same value the spawner uses.
                        pickupObject.GetComponent<SpriteRenderer>().sortingOrder = 1000;
                    }
                }
            }
        }

        if (Input.GetMouseButton(0))
        {
            if (pickupObject != null)
            {
                Vector3 mousePos = cam.ScreenToWorldPoint(Input.mousePosition, Camera.MonoOrStereoscopicEye.Mono);
                mousePos.z = 0;
                pickupObject.transform.position = mousePos - positionOffset;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (pickupObject != null)
            {
                pickupObject.GetComponent<SpriteRenderer>().sortingOrder = 100;
                Vector3 mousePos = cam.ScreenToWorldPoint(Input.mousePosition, Camera.MonoOrStereoscopicEye.Mono);
                // This returns every collider under the cursor, including the dragged piece. Only
                // colliders tagged Grid count as a target.
                Collider2D[] cols = Physics2D.OverlapPointAll(mousePos, interactableLayers);
                bool onBox = false;
                if (cols != null)
                {
                    for(int i = 0; i < cols.Length; i++)
                    {
                        if (cols[i].tag.Equals("Grid"))
                        {
                            onBox = true;
                            SnapToGridSquare(cols[i]);
                        }
                    }
                }
                if (!onBox)
                    DropShape(pickupShape);
                pickupObject = null;
            }
        }
    }

    void SnapToGridSquare(Collider2D c)
    {
        // Reads the cell from the square's name, so "GridSquare 2 1" gives (2, 1).
        Vector2Int pos = new Vector2Int(int.Parse(c.name.Split(' ')[1]), int.Parse(c.name.Split(' ')[2]));
        if (bg.AddShape(pickupShape, pos.x, pos.y))
        {
            // Parenting the piece to the square and zeroing its position centres it in the cell.
            pickupObject.transform.parent = c.transform;
            pickupObject.transform.localPosition = Vector3.zero;
            pickupShape.state = Shape.State.Rotating;
            pickupShape.gridPosition = pos;
            Button tmp = shapeTool.transform.GetChild(0).GetComponent<Button>();
            // New listeners are added on each snap and ResetShapeTool removes all of them. Each
            // lambda reads pickupShape when it is clicked, not when it is registered.
            tmp.onClick.AddListener(() => RotateShape());
            tmp = shapeTool.transform.GetChild(1).GetComponent<Button>();
            tmp.onClick.AddListener(() => ConfirmPlacement());
            tmp = shapeTool.transform.GetChild(2).GetComponent<Button>();
            tmp.onClick.AddListener(() => DropShape(pickupShape));
            // WorldToScreenPoint returns pixel coordinates, which is what the tool is positioned
            // with.
            shapeTool.transform.position = cam.WorldToScreenPoint(pickupObject.transform.position);
            shapeTool.SetActive(true);
        }
        else
        {
            DropShape(pickupShape);
        }
    }

    public void RotateShape()
    {
        pickupShape.RotateClockwise();
    }

    public void ConfirmPlacement()
    {
        // The caller must have a current pickupShape.
        pickupShape.state = Shape.State.Placed;
        ResetShapeTool();
        OnPlaceShape.Invoke();
        pickupShape = null;
    }

    public void DropShape(Shape s)
    {
        if (s == null)
            return;
        s.InitDrop();
        s.state = Shape.State.Drop;
        // A cell is cleared only if it still holds this piece. A piece that never snapped keeps
        // the default gridPosition (0, 0), and this check keeps it from freeing another piece's
        // cell.
        if (bg.grid[s.gridPosition.x, s.gridPosition.y] == s)
            bg.RemoveShape(s.gridPosition.x, s.gridPosition.y);
        ResetShapeTool();
        pickupShape = null;
    }

    public void ResetPickupShape()
    {
        // AssembleShape calls this once the pieces have moved to the assembled object.
        pickupShape = null;
    }

    public void ResetShapeTool()
    {
        // The tool must have its rotate, confirm and drop buttons as children 0, 1 and 2.
        Button tmp = shapeTool.transform.GetChild(0).GetComponent<Button>();
        tmp.onClick.RemoveAllListeners();
        tmp = shapeTool.transform.GetChild(1).GetComponent<Button>();
        tmp.onClick.RemoveAllListeners();
        tmp = shapeTool.transform.GetChild(2).GetComponent<Button>();
        tmp.onClick.RemoveAllListeners();
        shapeTool.SetActive(false);
    }
}
