using UnityEngine;

public class rotation : MonoBehaviour {

    int direction;
    [SerializeField]
    private float rotationforce;
    // Use this for initialization
    void Start () {
        // Range(0, 2) gives 0 or 1, so the spin direction is picked once.
        direction = Random.Range(0, 2);
    }
	
	// Update is called once per frame
	void Update () {
        if(direction ==0)
        {
            transform.Rotate(new Vector3(0, rotationforce * Time.deltaTime, 0));

        }
        else
            transform.Rotate(new Vector3(0, -rotationforce * Time.deltaTime, 0));

    }
}
