using UnityEngine;
using UnityEngine.SceneManagement;

public class gamemanager : MonoBehaviour
{
    public GameObject von, voff, vol;

    void Start()
    {
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Z))  //restart any time
        {
            restart();
        }


    }
    public void restart()
    {
        // num and gameRunning are static and survive the scene reload, so both have to be reset before
        // the level is loaded again.
        playerScript.num = 0;
        playerScript.gameRunning = false;
        Application.LoadLevel(Application.loadedLevel);
    }
}
