/*
 * One game piece. While Moving it slides right at speed and is destroyed past x = 5. While
 * Dropping it falls under a simple per-step gravity and is destroyed once it leaves the square
 * from -10 to 10 on both axes. Its direction is stored and mirrored in its rotation as quarter
 * turns.
 */
using UnityEngine;

public class Shape : MonoBehaviour
{
    public enum Direction { Right, Up, Left, Down };
    public enum State { Moving, PickedUp, Rotating, Placed, Drop };

    public float speed;
    public ShapeInfo shapeInfo;
    public Direction direction;
    public State state;
    public Vector2Int gridPosition;

    Vector2 velocity;
    /// <summary>
    /// Added to velocity in each fixed step. With a fixed step of 0.02 s, the fall speeds up by
    /// 0.005 units per step.
    /// </summary>
    Vector2 gravity = Vector2.down * 0.25f;

    /// <summary>
    /// Awake runs during AddComponent, so code that creates a Shape must set its state and
    /// direction after adding it.
    /// </summary>
    private void Awake()
    {
        ChangeDirection(Direction.Right);
        state = State.Moving;
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case State.Moving:
                transform.position += Vector3.right * speed * Time.deltaTime;
                if(transform.position.x > 5)
                {
                    Destroy(gameObject);
                }
                break;
            case State.PickedUp:
                break;
            case State.Rotating:
                break;
            case State.Placed:
                break;
            case State.Drop:
                if (transform.position.y < -10)
                {
                    Destroy(gameObject);
                }
                if(transform.position.y > 10)
                {
                    Destroy(gameObject);
                }
                if(transform.position.x < -10)
                {
                    Destroy(gameObject);
                }
                if(transform.position.x > 10)
                {
                    Destroy(gameObject);
                }
                break;
        }
    }

    private void FixedUpdate()
    {
        switch (state)
        {
            case State.Moving:
                break;
            case State.PickedUp:
                break;
            case State.Rotating:
                break;
            case State.Placed:
                break;
            case State.Drop:
                velocity += gravity * Time.fixedDeltaTime;
                // The velocity is a displacement per fixed step rather than a speed per second.
                // Space.World keeps the piece's rotation from bending its path.
                transform.Translate(velocity, Space.World);
                break;
        }
    }

    public void ChangeDirection(Direction d)
    {
        direction = d;
        transform.rotation = Quaternion.Euler(0, 0, (int)d * 90);
    }

    public void RotateClockwise()
    {
        // In C#, % can return a negative value, so Right (0) becomes -1 and then 3, which is Down.
        int d = (int)direction;
        d--;
        d %= 4;
        if (d < 0)
            d += 4;
        ChangeDirection((Direction)d);
    }

    public void RotateCounterClockwise()
    {
        int d = (int)direction;
        // The value wraps around, so Down (3) becomes 4 and then 0, which is Right.
        d++;
        d %= 4;
        ChangeDirection((Direction)d);
    }

    public void InitDrop()
    {
        // Dividing by 20 gives a sideways step of up to ±0.05 and an upward step of 0.025 to 0.05
        // per fixed step. The piece pops up and then falls.
        velocity = new Vector2(Random.Range(-1f, 1f), Random.Range(0.5f, 1f));
        velocity /= 20;
    }
}
