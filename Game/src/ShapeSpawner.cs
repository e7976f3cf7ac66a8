using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns a random shape every timeBetweenShapes seconds, never the same ShapeInfo twice in a row
/// while shapes holds another.
/// </summary>
public class ShapeSpawner : MonoBehaviour
{
    public ShapeInfo[] shapes;
    ShapeInfo p_Spawn;
    public float timeBetweenShapes;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(WaitToSpawn(timeBetweenShapes));
    }

    // Update is called once per frame
    void Update()
    {

    }

    void SpawnShape()
    {
        GameObject shape = new GameObject();
        BoxCollider2D bc = shape.AddComponent<BoxCollider2D>();
        Shape s = shape.AddComponent<Shape>();
        SpriteRenderer sr = shape.AddComponent<SpriteRenderer>();

        bc.offset = new Vector2(0, 0);
        bc.size = new Vector2(1, 1);
        s.speed = 1.9f;
        
        s.shapeInfo = shapes[Random.Range(0, shapes.Length)];
        while(System.Array.Exists(shapes, other => other != p_Spawn) && p_Spawn == s.shapeInfo)
        {
            s.shapeInfo = shapes[Random.Range(0, shapes.Length)];
        }
        p_Spawn = s.shapeInfo;
        sr.sprite = s.shapeInfo.shapeSprites[Random.Range(0, s.shapeInfo.shapeSprites.Length)];
        sr.sortingOrder = 100;

        shape.name = s.shapeInfo.name;
        // Must equal ShapeDrag's objectTag for the piece to be picked up.
        shape.tag = "CanPickup";

        shape.transform.position = transform.position;

        // The "Rectangle" asset spawns turned to Left, which is 180 degrees.
        if (s.shapeInfo.name == "Rectangle")
            s.ChangeDirection(Shape.Direction.Left);

        s.state = Shape.State.Moving;

    }

    IEnumerator WaitToSpawn(float t)
    {
        yield return new WaitForSeconds(t);
        SpawnShape();
        // Starts a fresh coroutine for each spawn, so a change to timeBetweenShapes takes effect
        // on the next wait.
        StartCoroutine(WaitToSpawn(timeBetweenShapes));
        yield return null;
    }
}
