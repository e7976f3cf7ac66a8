/*
 * Asset listing the sprite variants a piece may be drawn with, and which of its four sides are
 * straight.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="New Shape Info", menuName ="Shape Info", order =1)]
public class ShapeInfo : ScriptableObject
{
    public Sprite[] shapeSprites;

    [Header("Straight Edges")]
    public bool top;
    public bool right;
    public bool bottom;
    public bool left;
}
