using UnityEngine;

/// <summary>
/// Moves right and destroys itself past maxX.
/// </summary>
public class ShapeMover : MonoBehaviour
{
    public float speed;
    [SerializeField]
    float maxX = 5;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Translate works in local space, so a rotated object moves along its own rotated x axis.
        transform.Translate(Vector3.right * speed * Time.deltaTime);
        if (transform.position.x > maxX)
            Destroy(gameObject);
    }
}
