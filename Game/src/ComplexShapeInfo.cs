/*
 * Asset describing one target figure, with a ShapeInfo and a direction for each cell, in row-major
 * 3x3 order.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New Complex Shape Info", menuName = "Complex Shape Info", order = 2)]
[System.Serializable]
public class ComplexShapeInfo : ScriptableObject
{
    public ShapeInfo[] shapes;
    public enum Direction { Right, Up, Left, Down };
    public Direction[] directions;
}
