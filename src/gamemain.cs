/*
 * Controls a parking level from the truck. Awake finds the truck's CarUserControl, the Timer and
 * four result windows, hides those windows and resets state. Colliding with a cone, or the timer
 * reaching 0, sets failed. Reaching the endpoint sets successed. Both stop time. Update keeps
 * running at time scale 0, so it enables or disables driving through the static Controller flag
 * and shows the matching window. Only the first result triggers the ad calls. Clearing a level
 * also stores 1 under the scene name. The button methods reload scenes and restore time scale and
 * audio.
 */
using UnityEngine;

public class gamemain : MonoBehaviour
{

    /// <summary>
    /// Static so that other code can reach the truck's control. It is reassigned in every Awake.
    /// </summary>
    public static CarUserControl controlHidder;
    public static bool Controller;
    bool escape;
    bool successed;
    bool failed;
    GameObject failedWin;
    GameObject SuccessedWin;
    GameObject pauseWin;
	GameObject warningWin;
	Timer mytime;
    public AudioClip crashsound;
    public AudioClip levelcleared;

    /// <summary>
    /// Both result branches share this counter, so the ad calls run once per scene load at most,
    /// whichever result comes first.
    /// </summary>
    int counterAD;

    GameObject Panel;
    // Use this for initialization
    void Start()
    {
        Panel = GameObject.Find("Panel");
        Panel.gameObject.SetActive(false);

        ADManager.HideNativeBanner("Large");

        GetComponent<Rigidbody>().drag = 0.5f;
    }

    void Awake()
    {
        controlHidder = GameObject.FindGameObjectWithTag("Truck").GetComponent<CarUserControl>();

        counterAD = 0;
        Time.timeScale = 1;
        mytime = FindObjectOfType<Timer>();
        failedWin = GameObject.FindGameObjectWithTag("Failed");
        SuccessedWin = GameObject.FindGameObjectWithTag("Success");
        pauseWin = GameObject.FindGameObjectWithTag("Paused");
        warningWin = GameObject.FindGameObjectWithTag("Warning");

        failedWin.gameObject.SetActive(false);
        SuccessedWin.gameObject.SetActive(false);
        pauseWin.gameObject.SetActive(false);
        warningWin.gameObject.SetActive(false);
        escape = false;
        AudioListener.pause = false;
        escape = false;
        successed = false;
        failed = false;
        
        // Controller is static and would otherwise keep its false value from a finished or paused
        // level into the next load.
        gamemain.Controller = true;

      

    }

 
  

    /// <summary>
    /// Next and Levels both load scene 3. Time scale and audio are restored because they persist
    /// across scene loads.
    /// </summary>
    public void Next()
    {
        Application.LoadLevel(3);
        AudioListener.pause = false;
        Time.timeScale = 1;
    }

    public void Levels()
    {
       Application.LoadLevel(3);
        AudioListener.pause = false;
        Time.timeScale = 1;
    }


    public void Home()
    {
        Application.LoadLevel(0);
        AudioListener.pause = false;
        Time.timeScale = 1;
    }

    public void Replay()
    {
       Application.LoadLevel(Application.loadedLevel);
        AudioListener.pause = false;
        Time.timeScale = 1;
    }

    public void Resume()
    {
        Panel.gameObject.SetActive(false);

        ADManager.HideNativeBanner("Large");

        pauseWin.gameObject.SetActive(false);
        gamemain.Controller = true;
        Time.timeScale = 1;
        
    }

    /// <summary>
    /// Pausing is ignored once the level has ended, so the pause window never covers a result
    /// window.
    /// </summary>
    public void Paused()
    {
        if (!failed && !successed)
        {
            Controller = false;

            Panel.gameObject.SetActive(true);
            pauseWin.gameObject.SetActive(true);
            print(pauseWin.name);



            ADManager.Paused(); // on pause
            ADManager.ShowNativeBanner_Large(280, 250, 7, "Large");


            Time.timeScale = 0;
        }
    }

    // Update is called once per frame
    void Update()
    {



        // Driving input is enabled only while Controller is true. Pausing or ending the level
        // clears it.
        if (Controller)
        {
            controlHidder.enabled = true;
        }

        if (!Controller)
        {
            controlHidder.enabled = false;
        }


        

        // Reads the Timer's countdown. Reaching 0 fails the level just as hitting a cone does.
        if (mytime.targetTime <= 00)
        {
            failed = true;
            Time.timeScale = 0;
        }

        if (failed)
        {
            if (counterAD < 1)
            {
                // failed
                ADManager.Failed();
                ADManager.ShowNativeBanner_Large(280, 250, 7, "Large");
                counterAD++;
            }


           
            Controller = false;

            Panel.gameObject.SetActive(true);
            failedWin.gameObject.SetActive(true);
            AudioListener.pause = false;
            Time.timeScale = 0;



        }

        else
        {
            // While the level has not failed, this branch re-hides the failure window every frame.
            failedWin.gameObject.SetActive(false);
      
         }

        




        if (successed)
        {
            Controller = false;
            if (counterAD < 1)
            {
                // if cleared
                ADManager.Cleared_SoltaNo();
                ADManager.ShowNativeBanner_Large(280, 250, 7, "Large");
                counterAD++;
            }

            // The key is the scene's name. TruckSelection unlocks trucks from the keys "level 9"
            // and "level 14".
            PlayerPrefs.SetInt(Application.loadedLevelName, 1);
            Panel.gameObject.SetActive(true);
            SuccessedWin.gameObject.SetActive(true);


           
        }
        else
        {
            SuccessedWin.gameObject.SetActive(false);
           
        }



    }

    /// <summary>
    /// Both tags stop time at once. The result windows appear on the next Update.
    /// </summary>
    void OnCollisionEnter( Collision col)
    {
        if (col.gameObject.tag == "cone")
        {
            PlayAudioClip(crashsound, this.transform.position, 0.3f);
            failed = true;
            Time.timeScale = 0;
        }
        if (col.gameObject.tag == "endpoint")
        {

            PlayAudioClip(levelcleared, this.transform.position, 0.3f);
            successed = true;
            Time.timeScale = 0;


        }
    }

    /// <summary>
    /// Plays a clip through a temporary object placed at the given position. The object is
    /// destroyed after the clip's length in seconds.
    /// </summary>
    void PlayAudioClip(AudioClip clip, Vector3 position, float volume)
    {
        GameObject audioObject = new GameObject("One shot audio");
        audioObject.transform.position = position;

        AudioSource audioSource = audioObject.AddComponent<AudioSource>();
        audioSource.clip = clip;
        audioSource.volume = volume;
        audioSource.minDistance = 20;
        audioSource.Play();

        Destroy(audioObject, clip.length);
    }

}
