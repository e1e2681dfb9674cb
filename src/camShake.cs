/*
 * Shakes the main camera while enabled by moving its local position to a random point within a
 * sphere of radius power each frame. Each shake lasts duration seconds, scaled by slowDownAmount.
 * When that time runs out, the camera returns to its start position and the timer rearms.
 */
using UnityEngine;

public class camShake : MonoBehaviour {
    public Transform camera;
    Vector3 startPosition;
    float initialDuration;
    public float power = 0.7f;
    public float duration = 1f;
    public float slowDownAmount = 1f;

   

	void Start () {
        camera = Camera.main.transform;
        startPosition = camera.localPosition;
        initialDuration = duration;
	}
	
	
	void Update () {
       if(duration > 0)
        {
           camera.localPosition = startPosition + Random.insideUnitSphere * power;

            duration -= Time.deltaTime * slowDownAmount;
        }       
        else
        {           
            // Rearming makes the shake repeat for as long as the component stays enabled, with one
            // frame at startPosition between cycles.
            duration = initialDuration;
            camera.localPosition = startPosition;

        }

	}
}
