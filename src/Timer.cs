/*
 * Runs a level's two countdowns. In Update, finaltime falls from 4 to 0 and drives the "Ready"
 * digits and the "GO" label. Once it reaches 0, startgame is raised and targetTime, the level time
 * limit, starts counting down. At 10 seconds or less the warning audio object is enabled and the
 * timer text turns red. OnGUI prints the truncated targetTime while ShowlLabel is set, and
 * gamemain reads targetTime to fail the level when it reaches 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour {

    public float targetTime = 3.0f;
    private	GameObject audio;
    AudioSource sound;
    AudioClip mp3;
    Text txt;
    public static Text ready;
    public static Text Go;
    public static bool startgame;
    private string GO = "GO";
    private float finaltime = 4f;

    public GUIStyle style2;
   
    private bool ShowlLabel;
    private bool ShowlLabeCounter;
    private bool ShowlLabeGO;

    void Awake()
    {
        
          audio = GameObject.Find("Audio");
        audio.gameObject.SetActive(false);
        ready = GameObject.FindGameObjectWithTag("Ready").GetComponent<Text>();
        
        txt = GameObject.FindGameObjectWithTag("Timer").GetComponent<Text>();
        Go = GameObject.FindGameObjectWithTag("GO").GetComponent<Text>();
        Go.gameObject.SetActive(false);


        ShowlLabel = false;
        startgame = false;
        ShowlLabeGO = false;
        Time.timeScale = 1f;

        // Starts a chain in which ShowTime and HideTime schedule each other every 0.5 seconds.
        Invoke("ShowTime", 0.5f);
      

        
    }
    // Use this for initialization
    void Start() {

        

    }

    void Update()
    {
        finaltime -= Time.deltaTime;

        // The value is truncated, so at finaltime 3.4 the label reads "3" and below 1 it reads
        // "0".
        ready.text = string.Empty + (int)finaltime;

        if (finaltime <= 4)
        {
            ready.color = Color.green;
        }

        if (finaltime <= 3)
        {
            ready.color = Color.yellow;
            
        }

        if (finaltime <= 2)
        {
            ready.color = Color.green;

        }

        // Below 1 second the digits are hidden and "GO" is shown until finaltime reaches 0.
        if (finaltime <= 1)
        {
            ShowlLabel = false;
            Go.gameObject.SetActive(true);
            ready.gameObject.SetActive(false);
        }

        if(finaltime <= 0)
        {
            ShowlLabel = true;
        }

        // finaltime only decreases, so once it passes 0 this branch runs every frame and
        // targetTime counts down from then on.
        if (ShowlLabel)
        {
            Go.gameObject.SetActive(false);
            targetTime -= Time.deltaTime;
            startgame = true;

            ready.gameObject.SetActive(false);
        }


        // The preference is read every frame, and any value other than "True" or "False" leaves
        // the listener's pause state unchanged.
        if (PlayerPrefs.GetString("MusicOn") == "True")
        {
            AudioListener.pause = false;

        }
        if (PlayerPrefs.GetString("MusicOn") == "False")
        {
            AudioListener.pause = true;

        }

        if(targetTime <= 10)
        {
            audio.GetComponent<AudioSource>().playOnAwake = true;
            audio.gameObject.SetActive(true);
            txt.color = Color.red;
        }

        if (targetTime <= 0)
        {
            audio.GetComponent<AudioSource>().mute = true;
            txt.color = Color.red;
        }

    }
    void ShowTime()
    {
        Invoke("HideTime", 0.5f);
    }
    void HideTime()
    {
        if (targetTime <= 6)
        {
            ShowlLabel = false;
        }
        Invoke("ShowTime", 0.5f);
    }

   


    void OnGUI()
    {
        if (ShowlLabel)
        {
           
            
            // The text is truncated, so 9.7 seconds shows as "9".
            txt.text =""+ (int)targetTime;

            
        }
    }
   
}
