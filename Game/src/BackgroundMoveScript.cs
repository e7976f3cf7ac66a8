using UnityEngine;

public class BackgroundMoveScript : MonoBehaviour
{
    [Range(1f, 20f)]
    public float scrollSpeed = 1f;
    public float scrollOffset;

    Vector2 startPos;
    float newPos;
    // Use this for initialization
    void Start()
    {
        startPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Mathf.Repeat wraps into [0, scrollOffset); with a negative time product, e.g.
        // scrollOffset 10 at -3 gives 7. A scrollOffset of zero keeps the background fixed.
        newPos = Mathf.Repeat(Time.time * -scrollSpeed, scrollOffset);
        transform.position = startPos + Vector2.left * newPos;
    }
}
