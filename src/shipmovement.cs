/*
 * Moves an obstacle upward by setting its rigidbody velocity each physics step. Its speed comes
 * from a table keyed on the shared score: at each multiple of 5 from 5 to 95, movementforce is set
 * to a fixed value from 165 to 355. An obstacle that reaches y 16.83 is put back at y 1.998 and
 * deactivated, and generator can activate it again later.
 */
using UnityEngine;

public class shipmovement : MonoBehaviour
{

    [SerializeField]
    private float movementforce;

    /// <summary>
    /// When set, speedup adds 2 to movementforce once on the next step and then clears. It takes
    /// priority over the score table for that step.
    /// </summary>
    private bool speedup;
    public Transform source;
    // Use this for initialization
    void Start()
    {
       
    }

    void FixedUpdate()
    {
        // Velocity is movementforce times the fixed timestep, so 165 with a 0.02 s step gives 3.3
        // units per second upward. The value set later in this step applies from the next step.
        GetComponent<Rigidbody>().velocity = new Vector2(0f, movementforce * Time.fixedDeltaTime);
        float distance = Vector3.Distance(source.position, gameObject.transform.position);
        if(speedup)
        {
            movementforce = movementforce + 2;
            speedup = false;
        }
       else if (playerScript.num==5)
        {
            // The table values are absolute: while num stays at 5, each step reassigns 165.
            // Between milestones the last value is kept until num reaches the next multiple of 5.
            movementforce = 165;
        }
        else if (playerScript.num == 10)
        {
            movementforce = 175;
        }
        else if (playerScript.num == 15)
        {
            movementforce = 185;
        }
        else if (playerScript.num == 20)
        {
            movementforce = 195;
        }
        else if (playerScript.num == 25)
        {
            movementforce = 205;
        }
        else if (playerScript.num == 30)
        {
            movementforce = 215;
        }
        else if (playerScript.num == 35)
        {
            movementforce = 230;
        }
        else if (playerScript.num == 40)
        {
            movementforce = 240;
        }
        else if (playerScript.num == 45)
        {
            movementforce = 255;
        }
        else if (playerScript.num == 50)
        {
            movementforce = 265;
        }
        else if (playerScript.num == 55)
        {
            movementforce = 275;
        }
        else if (playerScript.num == 60)
        {
            movementforce = 285;
        }
        else if (playerScript.num == 65)
        {
            movementforce = 295;
        }
        else if (playerScript.num == 70)
        {
            movementforce = 305;
        }
        else if (playerScript.num == 75)
        {
            movementforce = 315;
        }
        else if (playerScript.num == 80)
        {
            movementforce = 330;
        }
        else if (playerScript.num == 85)
        {
            movementforce = 340;
        }
        else if (playerScript.num == 90)
        {
            movementforce = 345;
        }
        else if (playerScript.num == 95)
        {
            movementforce = 355;
        }
        if(gameObject.transform.position.y >= 16.83f)
        {
            gameObject.transform.position=new Vector3(gameObject.transform.position.x, 1.998f, gameObject.transform.position.z);
            // The reset to y 1.998 happens before deactivation, so a reactivated obstacle starts
            // again from low down.
            gameObject.SetActive(false);

        }
       // Obstacles live only as long as the run: once gameRunning is false they are destroyed.
       if(!playerScript.gameRunning)
        {
            Destroy(gameObject);
        }
    }
}
