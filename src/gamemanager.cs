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
        // num is static and survives the scene reload, so it has to be zeroed before the level is
        // loaded again.
        playerScript.num = 0;
        Application.LoadLevel(Application.loadedLevel);
    }
}
