using UnityEngine;

public class camMovement : MonoBehaviour
{

    [SerializeField]
    private Rigidbody cam;
    [SerializeField]
    private float movementforce;
    // Use this for initialization
    void Start()
    {
        // Velocity is set once, pointing down. With a 0.02 s physics step, a force of 100 gives 2
        // units per second.
        cam.velocity = new Vector2(0f, -movementforce * Time.fixedDeltaTime);
    }

    // Update is called once per frame
    void Update()
    {

       
    }
}
