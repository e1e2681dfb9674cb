/*
 * Activates one cubePF object every 1.5 seconds in an endless chain of coroutines. The index is
 * random from 0 to 8, so cubePF needs at least nine entries.
 */
using UnityEngine;
using System.Collections;

public class generator : MonoBehaviour {

    public GameObject[] cubePF;
    int previous;

    int random;
    void Start () {

        
        random = Random.Range(0, 9);
        StartCoroutine(spawn());

    }
	

	void Update () {

        
    }

    IEnumerator spawn()
    {
       
        cubePF[random].SetActive(true);

        yield return new WaitForSeconds(1.5f);
        previous = random;
        
        random = Random.Range(0, 9);
        // A repeated index is nudged: 0 to 2 moves up and 3 to 8 moves down, so 5 twice becomes 4.
        if (random == previous)
        {
            if (random < 3)
            {
                random = random + 1;

            }
            else if (random >= 3)
            {
                random = random - 1;

            }
            
            
        }
        StartCoroutine(spawn());

    }

    
}
