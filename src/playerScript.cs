/*
 * Holds the player and the run state. Start repairs stored preferences. Each frame, Update syncs
 * the settings toggles, the score and the high score, cycles shape on A or on a touch ending, and
 * shows the matching player object during a run. play leads through startRun to gameRunning, which
 * lets Update enable the generator. OnTriggerEnter scores when an obstacle's tag matches shape and
 * otherwise calls shake, which ends the run. FixedUpdate rolls the camera at score milestones.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Run state lives in statics that other scripts read: shape is 0 to 2 (cube, circle, triangle),
/// num is the score, gameRunning is true while a run is playing.
/// </summary>
public class playerScript : MonoBehaviour
{

    /// <summary>
    /// Needs three entries: Update shows only players[shape] during a run, and shake hides all
    /// three.
    /// </summary>
    public GameObject[] players;
    public Text scores;
    public Text scores2;

    public Text highscore, leveltext;
    public GameObject Gameover;
    public GameObject gen, blast;
    public GameObject startPanel, scoreGO,numGO;
    public GameObject mainmenuesfx;
    public GameObject passingparticle;
    public GameObject graphicOn, graphicOff;
    public static int shape;
    public static int num;
    /// <summary>
    /// Copy of num taken each Update just before the high-score comparison.
    /// </summary>
    public static int num2;
    int highNum;
    public static bool gameRunning;
    public AudioSource Scross, blst, starts, afterblast, objchangesfx;
    public GameObject von, voff, vol;
    public GameObject mainCam, settingImage;
    public Slider lslider;
    public GameObject[] mainmenu;
    public Animator settinganim;

    // Use this for initialization
    void Start()
    {
        // Any stored value outside 0 to 2 is reset to 0, and a missing key reads as 0 and passes
        // unchanged.
        if (PlayerPrefs.GetInt("ad") != 0 && PlayerPrefs.GetInt("ad") != 1 && PlayerPrefs.GetInt("ad") != 2)
        {
            PlayerPrefs.SetInt("ad", 0);
        }
        if (PlayerPrefs.GetInt("graphics") != 0 && PlayerPrefs.GetInt("graphics") != 1)
        {
            PlayerPrefs.SetInt("graphics", 0);
        }
        // The int overload excludes its upper bound, so the starting shape is 0, 1 or 2.
        shape = Random.Range(0, 3);
        // Both tests reduce to levels below 1, so a missing key's 0 becomes 1.
        if (PlayerPrefs.GetInt("levels") != 1 && PlayerPrefs.GetInt("levels") < 1)
        {
            PlayerPrefs.SetInt("levels", 1);
        }
        // Likewise only a negative stored score is reset to 0.
        if (PlayerPrefs.GetInt("score") != 0 && PlayerPrefs.GetInt("score") < 0)
        {
            PlayerPrefs.SetInt("score", 0);
        }

    }

    /// <summary>
    /// On each physics step while num equals a milestone, the camera rotates about z by its
    /// quaternion y component plus a step. The step grows from 0.1 at 5 to 0.6 from 25 to 45, then
    /// drops to 0.2 at 50. num stays on a milestone until the next pass, so the roll keeps adding
    /// up for that whole time.
    /// </summary>
    void FixedUpdate()
    {
        if (num == 5)
        {
            if (mainCam.transform.localRotation.z <= 10)
            {

                mainCam.transform.Rotate(0, 0, mainCam.transform.rotation.y + 0.1f);
            }
        }
        if (num == 10)
        {
            if (mainCam.transform.localRotation.z <= 10)
            {

                mainCam.transform.Rotate(0, 0, mainCam.transform.rotation.y + 0.2f);
            }
        }
        if (num == 15)
        {
            if (mainCam.transform.localRotation.z <= 10)
            {

                mainCam.transform.Rotate(0, 0, mainCam.transform.rotation.y + 0.4f);
            }
        }
        if (num == 20)
        {
            if (mainCam.transform.rotation.z <= 10)
            {


                mainCam.transform.Rotate(0, 0, mainCam.transform.rotation.y + 0.5f);
            }
        }
        if (num == 25)
        {
            if (mainCam.transform.localRotation.z <= 10)
            {

                mainCam.transform.Rotate(0, 0, mainCam.transform.rotation.y + 0.6f);
            }
        }
        if (num == 30)
        {
            if (mainCam.transform.localRotation.z <= 10)
            {

                mainCam.transform.Rotate(0, 0, mainCam.transform.rotation.y + 0.6f);
            }
        }
        if (num == 35)
        {
            if (mainCam.transform.localRotation.z <= 10)
            {

                mainCam.transform.Rotate(0, 0, mainCam.transform.rotation.y + 0.6f);
            }
        }
        if (num == 40)
        {
            if (mainCam.transform.localRotation.z <= 10)
            {

                mainCam.transform.Rotate(0, 0, mainCam.transform.rotation.y + 0.6f);
            }
        }
        if (num == 45)
        {
            if (mainCam.transform.localRotation.z <= 10)
            {

                mainCam.transform.Rotate(0, 0, mainCam.transform.rotation.y + 0.6f);
            }
        }
        if (num == 50)
        {
            if (mainCam.transform.localRotation.z <= 10)
            {

                mainCam.transform.Rotate(0, 0, mainCam.transform.rotation.y + 0.2f);
            }
        }



    }
    void Update()
    {
        // With the settings panel closed, all four toggles are hidden, and the blocks below show
        // an on or off toggle only while the setting bool is true.
        if(!settinganim.GetBool("setting"))
        {
            voff.SetActive(false);
            von.SetActive(false);
            graphicOn.SetActive(false);
            graphicOff.SetActive(false);
        }
        // Keeps the ad counter within the 0 to 2 range that Start also enforces.
        if (PlayerPrefs.GetInt("ad") > 2)
        {
            PlayerPrefs.SetInt("ad", 0);
        }
        // A sounds value of 1 shows voff and 0 shows vol and von. volon and voloff write this key,
        // so the display here matches theirs on the next frame.
        if (PlayerPrefs.GetInt("sounds") == 1)
        {
            vol.SetActive(false);
            von.SetActive(false);
            if(settinganim.GetBool("setting"))
            {
                voff.SetActive(true);
            }
            
        }
        if (PlayerPrefs.GetInt("sounds") == 0)
        {
            vol.SetActive(true);
            voff.SetActive(false);
            if (settinganim.GetBool("setting"))
            {
                von.SetActive(true);
            }
        }
        if (PlayerPrefs.GetInt("graphics") == 1)
        {
            graphicOff.SetActive(false);
            if (settinganim.GetBool("setting"))
            {
                graphicOn.SetActive(true);
            }

        }
        if (PlayerPrefs.GetInt("graphics") == 0)
        {
           graphicOn.SetActive(false);
            if (settinganim.GetBool("setting"))
            {
                graphicOff.SetActive(true);
            }
        }
        // Enables the generator on the active object named gen on every frame of a run. Its Start,
        // and with it the spawn chain, runs on the first enable.
        if (gameRunning)
        {
            GameObject.Find("gen").GetComponent<generator>().enabled = true;

        }
        scores.text = num.ToString();
        highscore.text = PlayerPrefs.GetInt("highScore").ToString();
        num2 = num;
        // The high score follows num upward whenever the stored value is 0 or below or no greater
        // than num: stored 12 with num 13 becomes 13.
        if (PlayerPrefs.GetInt("highScore") <= 0)
        {
            PlayerPrefs.SetInt("highScore", num2);

        }
        else if (PlayerPrefs.GetInt("highScore") <= num2)
        {
            PlayerPrefs.SetInt("highScore", num2);

        }
       
        // shape cycles 0, 1, 2, then back to 0.
        if (Input.GetKeyDown(KeyCode.A))  //changing player type from upper
        {
            objchangesfx.Play();
            if (shape < 2)
            {
                shape++;
            }
            else if (shape < 1)
            {
                shape++;
            }
            else { shape = 0; }

        }
        // A touch ending cycles the shape even outside a run, but the change sound plays only
        // while gameRunning.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)  //changing player type from upper button
            {
                if (gameRunning)
                {
                  
                    objchangesfx.Play();
                    

                }

                    if (shape < 2)
                    {
                        shape++;
                    }
                    else if (shape < 1)
                    {
                        shape++;
                    }
                    else { shape = 0; }
               
            }
        }
        // Only during a run is the object for the current shape shown, with the other two hidden.
        if (gameRunning)
        {
            if (shape == 0)  //player 1 
            {


                players[0].SetActive(true);
                players[1].SetActive(false);
                players[2].SetActive(false);

                shape = 0;
            }
            if (shape == 1)   // player 2
            {
               

                players[1].SetActive(true);
                players[0].SetActive(false);
                players[2].SetActive(false);

                
                shape = 1;
                
            }
            if (shape == 2)  //player 3
            {
                
                players[2].SetActive(true);
                players[0].SetActive(false);
                players[1].SetActive(false);

               
                shape = 2;
               
            }

        }

        //for testing purpose
        if (Input.GetKeyDown(KeyCode.S))  //start the game
        {
            play();

        }

    }
    /// <summary>
    /// Stores sounds as 1 and shows voff, the same state Update shows for 1.
    /// </summary>
    public void volon()
    {
        PlayerPrefs.SetInt("sounds", 1);
        von.SetActive(false);
        vol.SetActive(false);
        voff.SetActive(true);
    }
    /// <summary>
    /// Stores sounds as 0 and shows vol and von, matching Update for 0.
    /// </summary>
    public void voloff()
    {
        PlayerPrefs.SetInt("sounds", 0);
        voff.SetActive(false);
        vol.SetActive(true);
        von.SetActive(true);

    }

    /// <summary>
    /// Every call starts a new coroutine, so a second call replays the start sequence.
    /// </summary>
    public void play()
    {
        StartCoroutine(startRun());


    }
    /// <summary>
    /// Starts the menu exit animations. One second later it hides the start panel and sets gameRunning,
    /// which starts the run. mainmenu needs at least seven entries.
    /// </summary>
    IEnumerator startRun()
    {
        mainmenuesfx.SetActive(false);
        settingImage.SetActive(false);
        starts.Play();
        mainmenu[6].SetActive(false);
        mainmenu[0].GetComponent<Animator>().enabled = true;
        mainmenu[1].GetComponent<Animator>().enabled = true;
        mainmenu[2].GetComponent<Animator>().enabled = true;
        mainmenu[3].GetComponent<Animator>().enabled = true;
        mainmenu[4].GetComponent<Animator>().enabled = true;
        mainmenu[5].GetComponent<Animator>().enabled = true;
        gameObject.GetComponent<Animator>().enabled = true;

        // After this wait, gameRunning lets Update show the player and enable the generator.
        yield return new WaitForSeconds(1f);
        startPanel.SetActive(false);
        gameRunning = true;
        numGO.SetActive(true);
        scoreGO.SetActive(true);
       


    }
    /// <summary>
    /// A match adds one to num, sets colorshifter.shift, plays the pass sound and shows the
    /// particle for 0.5 s. Any mismatch calls shake, and colliders with other tags do nothing.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "cube")
        {
            if (shape == 0)
            {
                
                StartCoroutine(passparticle());
                num++;
                colorshifter.shift = true;
                Scross.Play();
                print("sehi");
            }
            else
            {
                StartCoroutine(shake());
                print("har gio");
            }




        }
        if (col.tag == "circle")
        {
            if (shape == 1)
            {
                StartCoroutine(passparticle());
                num++;
                colorshifter.shift = true;
                Scross.Play();
            }
            else
            {
                StartCoroutine(shake());
                print("har gio");
            }




        }
        if (col.tag == "triangle")
        {
            if (shape == 2)
            {
                StartCoroutine(passparticle());
                num++;
                colorshifter.shift = true;
                Scross.Play();
            }
            else
            {
                StartCoroutine(shake());
                print("har gio");
            }




        }
    }
    /// <summary>
    /// Ends the run. The final num goes to scores2 and is added to the stored score total (stored
    /// 40 plus num 7 gives 47), the players and gen are hidden, and the blast is shown.
    /// </summary>
    IEnumerator shake()
    {
        blst.Play();
        Handheld.Vibrate();
        scores2.text = num.ToString();
        scoreGO.SetActive(false);
        numGO.SetActive(false);
        PlayerPrefs.SetInt("score", (PlayerPrefs.GetInt("score") + num));
        afterblast.Play();
        // With gameRunning false, Update stops enabling the generator and every shipmovement object
        // destroys itself on its next physics step.
        gameRunning = false; GetComponent<camShake>().enabled = true;
        gen.SetActive(false);
        players[1].SetActive(false);
        players[0].SetActive(false);
        players[2].SetActive(false);
        blast.SetActive(true);

        // Two seconds later the game-over panel appears and the shake stops. Starst is called on
        // the object named Admob, which must be active for Find to return it.
        yield return new WaitForSeconds(2f);
        Gameover.SetActive(true);
        GetComponent<camShake>().enabled = false;
        GameObject.Find("Admob").GetComponent<GoogleMobileAdsDemoScript>().Starst();

    }
    /// <summary>
    /// Overlapping passes each run their own coroutine, so passes at 0 s and 0.3 s both end with
    /// the particle hidden at 0.5 s.
    /// </summary>
    IEnumerator passparticle()
    {
        passingparticle.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        passingparticle.SetActive(false);

    }

    /// <summary>
    /// This method and the two below each open a fixed web page through Application.OpenURL.
    /// </summary>
    public void moreapps()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
    public void fb()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio");
    }
    public void rateus()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.switchtwitch");
    }
    /// <summary>
    /// Flips the animator's setting bool, which Update reads every frame to choose the visible
    /// toggles.
    /// </summary>
    public void setting()
    {
        if (!settinganim.GetBool("setting"))
        {
            settinganim.SetBool("setting", true);
        }
        else if (settinganim.GetBool("setting"))
        {
            settinganim.SetBool("setting", false);
        }
    }
    /// <summary>
    /// Toggles between 0 and 1, and any other stored value is left unchanged here.
    /// </summary>
    public void graphi()
    {
        if (PlayerPrefs.GetInt("graphics") == 0)
        {
            PlayerPrefs.SetInt("graphics", 1);
        }
        else if (PlayerPrefs.GetInt("graphics") == 1)
        {
            PlayerPrefs.SetInt("graphics", 0);
        }
    }
}
