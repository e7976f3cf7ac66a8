/*
 * Draws a custom inspector for ComplexShapeInfo as three 3x3 grids: ShapeInfo asset pickers,
 * direction popups, and previews that show each cell's first sprite turned by its direction.
 * OnEnable creates the nine-slot arrays when they are missing. OnInspectorGUI then writes the
 * edits straight into the target's fields and saves the asset whenever the GUI reports a change.
 * Every grid stores its cells row by row at index x + y*3.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(ComplexShapeInfo))]
[CanEditMultipleObjects]
public class ComplexShapeInfoCustomEditor : Editor
{
    /// <summary>
    /// The target cast to ComplexShapeInfo, set in OnEnable and used for every read and write
    /// below.
    /// </summary>
    private ComplexShapeInfo script;

    public void OnEnable()
    {
        script = (ComplexShapeInfo)target;

        if (script.shapes == null)
        {
            // Nine slots, one per grid cell.
            script.shapes = new ShapeInfo[9];
        }

        if (script.directions == null)
        {
            script.directions = new ComplexShapeInfo.Direction[9];
        }
    }

    public override void OnInspectorGUI()
    {
		serializedObject.Update();
        // Recorded before the fields change, so undo brings back the state before this edit.
        Undo.RecordObject(script, "save");

        for (int y = 0; y < 3; y++)
        {
            // Break into horizontal layout area
            EditorGUILayout.BeginHorizontal();
            for (int x = 0; x < 3; x++)
            {
                // For example, cell x=2, y=1 maps to index 2 + 3 = 5; passing false for scene
                // objects limits the field to assets.
                script.shapes[x + (y * 3)] = (ShapeInfo)EditorGUILayout.ObjectField(
                    script.shapes[x + (y * 3)],
                    typeof(ShapeInfo),
                    false,
                    GUILayout.Width(60),
                    GUILayout.Height(60)
                );
            }
            EditorGUILayout.EndHorizontal();
        }

        for (int y = 0; y < 3; y++)
        {
            // Break into horizontal layout area
            EditorGUILayout.BeginHorizontal();
            for (int x = 0; x < 3; x++)
            {
                script.directions[x + (y * 3)] = (ComplexShapeInfo.Direction)EditorGUILayout.EnumPopup(
                    script.directions[x + (y * 3)],
                    GUILayout.Width(60),
                    GUILayout.Height(60)
                );
            }
            EditorGUILayout.EndHorizontal();
        }

        // These are fixed pixel positions used as rotation pivots, not values read from the
        // layout; cell x=1, y=2 pivots at (44+66, 406+132) = (110, 538).
        float xStart = 44;
        float yStart = 406;
        float xOffset = 66;
        float yOffset = 66;

        for (int y = 0; y < 3; y++)
        {
            // Break into horizontal layout area
            EditorGUILayout.BeginHorizontal();
            for (int x = 0; x < 3; x++)
            {
                if (script.shapes[x + (y * 3)] != null)
                {
                    // Only the first sprite of the shape is previewed.
                    Texture2D preview = AssetPreview.GetAssetPreview(script.shapes[x + (y * 3)].shapeSprites[0]);

                    int rotateAngle;

                    // Down leaves the preview unrotated, Left turns it 90, Up 180, and any other
                    // value 270 degrees.
                    if (script.directions[x + (y * 3)] == ComplexShapeInfo.Direction.Down)
                    {
                        rotateAngle = 0;
                    } else if (script.directions[x + (y * 3)] == ComplexShapeInfo.Direction.Left)
                    {
                        rotateAngle = 90;
                    } else if (script.directions[x + (y * 3)] == ComplexShapeInfo.Direction.Up)
                    {
                        rotateAngle = 180;
                    } else
                    {
                        rotateAngle = 270;
                    }

                    Vector2 rotatePivot = new Vector2(
                        xStart + (x * xOffset),
                        yStart + (y * yOffset)
                    );

                    // Rotates the GUI matrix before the label is drawn; the opposite call after it
                    // restores the matrix so later cells are drawn upright.
                    GUIUtility.RotateAroundPivot(-rotateAngle, rotatePivot);

                    GUILayout.Label(preview, GUILayout.Width(60), GUILayout.Height(60));

                    GUIUtility.RotateAroundPivot(rotateAngle, rotatePivot);
                }
                else
                {
                    // An X marks a cell with no shape assigned.
                    GUILayout.Label("X", GUILayout.Width(60), GUILayout.Height(60));
                }
            }
            EditorGUILayout.EndHorizontal();
        }

        // Any edit in the grids is marked dirty and written to disk immediately.
        if (GUI.changed)
        {
            EditorUtility.SetDirty(script);
            AssetDatabase.SaveAssets();
            AssetDatabase.Refresh();
            Repaint();
            Debug.Log("Saved");
        }
        serializedObject.ApplyModifiedProperties();
    }
}
