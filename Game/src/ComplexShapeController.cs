/*
 * Picks a random target figure of 3x3 cells and shows it as nine tinted preview sprites.
 * CompareShapes checks the BuilderGrid's cells against that target and invokes OnComplete only
 * when every cell matches. Cell i is read as (i % 3, i / 3), which is the same row-major order
 * that BuilderGrid and the preview layout use. Each ComplexShapeInfo therefore needs at least nine
 * entries in both shapes and directions.
 */
using UnityEngine;
using UnityEngine.Events;

public class ComplexShapeController : MonoBehaviour
{
    public ComplexShapeInfo[] complexShapes;
    [HideInInspector]
    public ComplexShapeInfo selectedComplexShape;
    /// <summary>
    /// The figure chosen on the previous call, used to avoid picking the same one again.
    /// </summary>
    ComplexShapeInfo p_csi;
    public BuilderGrid bg;
    public Transform complexShapePreviewParent;
    GameObject[] shapeHolders;
    public float shapeScale;
    public Vector2 dimensions;

    [Header("Events")]
    public UnityEvent OnComplete;
    

    // Start is called before the first frame update
    void Start()
    {
        if (OnComplete == null)
            OnComplete = new UnityEvent();

        GenerateShapeHolders();
        GetNewComplexShape();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void GenerateShapeHolders()
    {
        // There is one holder per cell of the 3x3 target. Their positions are spaced by
        // dimensions, in the same downward row order as the grid.
        shapeHolders = new GameObject[9];
        for(int i = 0; i < 9; i++)
        {
            shapeHolders[i] = new GameObject();
            SpriteRenderer sr = shapeHolders[i].AddComponent<SpriteRenderer>();
            shapeHolders[i].transform.localScale = Vector3.one * shapeScale;
            sr.sprite = null;
            sr.color = new Color(0.2f, 0.2f, 0.2f);
            sr.sortingOrder = 50;
            shapeHolders[i].transform.parent = complexShapePreviewParent;
            shapeHolders[i].name = "PreviewShape_(" + (i % 3) + ", " + Mathf.FloorToInt(i / 3) + ")";
            shapeHolders[i].transform.localPosition = new Vector3((i % 3) * dimensions.x, -Mathf.FloorToInt(i / 3) * dimensions.y);
        }
    }

    public void GetNewComplexShape()
    {
        Debug.Log("NEW SHAPE");
        // Random.Range with int arguments excludes the upper bound, so any index in complexShapes
        // can be chosen.
        selectedComplexShape = complexShapes[Random.Range(0, complexShapes.Length)];
        // Rerolls so the same figure never comes twice in a row, unless no other exists.
        while(System.Array.Exists(complexShapes, other => other != p_csi) && p_csi == selectedComplexShape)
        {
            selectedComplexShape = complexShapes[Random.Range(0, complexShapes.Length)];
        }
        p_csi = selectedComplexShape;

        Debug.Log(selectedComplexShape.name);
        ShowPreview(selectedComplexShape);
    }

    /// <summary>
    /// Each exit before the end leaves the figure unmatched. An empty target cell needs an empty
    /// grid cell, a filled one needs the same ShapeInfo asset, and the direction must match too.
    /// </summary>
    public void CompareShapes()
    {
        Debug.Log("COMPARING SHAPES: Start");
        for(int i = 0; i < 9; i++)
        {
            if (selectedComplexShape.shapes[i] == null && bg.grid[i % 3, Mathf.FloorToInt(i / 3)] == null)
                continue;
            if ((selectedComplexShape.shapes[i] == null && bg.grid[i % 3, Mathf.FloorToInt(i / 3)] != null) || (selectedComplexShape.shapes[i] != null && bg.grid[i % 3, Mathf.FloorToInt(i / 3)] == null))
                return;
            if (bg.grid[i % 3, Mathf.FloorToInt(i / 3)] != null)
            {
                if (selectedComplexShape.shapes[i] != bg.grid[i % 3, Mathf.FloorToInt(i / 3)].shapeInfo)
                {
                    Debug.Log("COMPARING SHAPES: " + i + " - Wrong Shape (" + selectedComplexShape.shapes[i].name + " != " + bg.grid[i % 3, Mathf.FloorToInt(i / 3)].name);
                    return;
                }
                    
            }
            if (selectedComplexShape.shapes[i] != null && bg.grid[i % 3, Mathf.FloorToInt(i / 3)] != null)
            {
                // The two Direction enums are separate types that list their values in the same
                // order, so they are compared as ints; for example, Up is 1 in both. A piece named
                // "Square" passes at any rotation.
                if((selectedComplexShape.shapes[i].name != "Square" && (int)selectedComplexShape.directions[i] != (int)bg.grid[i % 3, Mathf.FloorToInt(i / 3)].direction))
                {
                    Debug.Log("COMPARING SHAPES: " + i + " - Wrong Direction");
                    return;
                }
            }
        }

        Debug.Log("COMPARING SHAPES: Correct!");
        OnComplete.Invoke();
    }

    void ShowPreview(ComplexShapeInfo csi)
    {
        for(int i = 0; i < 9; i++)
        {
            if (csi.shapes[i] == null)
                shapeHolders[i].GetComponent<SpriteRenderer>().sprite = null;
            else
            {
                // Each cell picks a random sprite variant and is rotated by direction * 90
                // degrees, so Left (2) turns it 180 degrees. Empty cells keep their old rotation,
                // but they draw nothing.
                shapeHolders[i].GetComponent<SpriteRenderer>().sprite = csi.shapes[i].shapeSprites[Random.Range(0, csi.shapes[i].shapeSprites.Length)];
                shapeHolders[i].transform.rotation = Quaternion.Euler(0, 0, (int)csi.directions[i] * 90);
            }
        }
    }

    void RemovePreview()
    {
        for(int i = 0; i < 9; i++)
        {
            shapeHolders[i].GetComponent<SpriteRenderer>().sprite = null;
            shapeHolders[i].transform.rotation = Quaternion.Euler(0, 0, 0);
        }
    }
}
