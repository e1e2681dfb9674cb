using UnityEngine;

public class ScreenShotScript : MonoBehaviour
{
    public GameObject venom;

    int shotNumber = 0;


    void Start()
    {

    }

    // Update is called once per frame

    void Update()
    {

        Time.timeScale = 0.5f;
        if (Input.GetKeyDown("f"))
        {
            // A superscale of 4 saves at four times screen size, and shotNumber numbers the files
            // image0.png, image1.png and so on.
            ScreenCapture.CaptureScreenshot("image" + shotNumber + ".png", 4);
            shotNumber++;
        }
    }

    void OnMouseDown()
    {

    }
}
