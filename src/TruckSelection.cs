/*
 * Handles the truck picker. The object's x position selects one of three stations, 0, 50 or 100,
 * and each station shows truck T1, T2 or T3. Next and Backward move the camera object to the
 * neighbouring station, wrapping from the last station to the first. Every frame, Update sets the
 * arrows, the visible truck and the lock overlays for the current station. Trucks two and three
 * stay locked until PlayerPrefs holds 1 under "level 9" or "level 14", keys that gamemain writes
 * with the name of a cleared scene. Select records the chosen truck in one of three static flags
 * and loads scene 3.
 */
using UnityEngine;

using UnityEngine.UI;

public class TruckSelection : MonoBehaviour {

    public GameObject camera;
    Button selectBtn;
    GameObject first10;
    GameObject first15;
    GameObject left;
    GameObject right;
    GameObject T1;
    GameObject T2;
    GameObject T3;
    /// <summary>
    /// Exactly one of these three flags is set true by Select, and they keep their values into the
    /// next scene because they are static.
    /// </summary>
    public static bool red;
    public static bool green;
    public static bool blue;

    void Awake()
    {
       selectBtn = GameObject.FindGameObjectWithTag("Select").GetComponent<Button>();
       first10 = GameObject.FindGameObjectWithTag("1-10");
       first15 = GameObject.FindGameObjectWithTag("1-15");
       left = GameObject.FindGameObjectWithTag("L");
       right = GameObject.FindGameObjectWithTag("R");
       T1 = GameObject.FindGameObjectWithTag("T1");
       T2 = GameObject.FindGameObjectWithTag("T2");
       T3 = GameObject.FindGameObjectWithTag("T3");
       
    }

    // Use this for initialization
    void Start() {
        // Time scale is reset here in case this scene is reached from one that stopped time.
        ADManager.HideNativeBanner("Large");
        Time.timeScale = 1;
        selectBtn.interactable = true;

        first10.gameObject.SetActive(false);
        first15.gameObject.SetActive(false);
    }


    void Update()
    {



        if(Input.GetKeyDown(KeyCode.Escape))
        {
            ADManager.BackPress();
            // Escape loads the scene one build index below the current one.
            Application.LoadLevel(Application.loadedLevel - 1);
           
        }

        // The exact float comparisons work because Next and Backward only ever assign the literal
        // x values 0, 50 and 100. Any other x leaves the UI as it was.
        if (transform.position.x == 0)
        {
            left.gameObject.SetActive(false);
            right.gameObject.SetActive(true);

            T1.gameObject.SetActive(true);
            T2.gameObject.SetActive(false);
            T3.gameObject.SetActive(false);

            selectBtn.interactable = true;

            first10.gameObject.SetActive(false);
            first15.gameObject.SetActive(false);

        }
        if (transform.position.x == 50)
        {
            left.gameObject.SetActive(true);
            right.gameObject.SetActive(true);

            T1.gameObject.SetActive(false);
            T2.gameObject.SetActive(true);
            T3.gameObject.SetActive(false);

            // This key is 1 only after gamemain has marked a scene of that name cleared. Until
            // then the select button is disabled and the first10 overlay is shown.
            if (PlayerPrefs.GetInt("level 9") == 1)
            {

                selectBtn.interactable = true;

                first10.gameObject.SetActive(false);
                first15.gameObject.SetActive(false);
            }

            else
            {
                selectBtn.interactable = false;

                first10.gameObject.SetActive(true);
                first15.gameObject.SetActive(false);
            }
        }



        if (transform.position.x == 100)
        {
            left.gameObject.SetActive(true);
            right.gameObject.SetActive(false);

            T1.gameObject.SetActive(false);
            T2.gameObject.SetActive(false);
            T3.gameObject.SetActive(true);
            
            // This branch only toggles first15. first10 has already been hidden by the branches
            // for the other two stations.
            if (PlayerPrefs.GetInt("level 14") == 1)
            {
                
                selectBtn.interactable = true;

                first15.gameObject.SetActive(false);
            }

            else
            {
                selectBtn.interactable = false;

                first15.gameObject.SetActive(true);
            }
        }


        

    }











    /// <summary>
    /// Steps the station forward: 0 goes to 50, 50 to 100, and 100 wraps to 0. The y and z values
    /// stay the same.
    /// </summary>
    public void Next()
    {
        if (transform.position.x == 0)
        {
            camera.transform.position = new Vector3(50, 2.2f, 0.69f);
        }
        else if (transform.position.x == 50)
        {
            camera.transform.position = new Vector3(100, 2.2f, 0.69f);
        }
        else if (transform.position.x == 100)
        {
            camera.transform.position = new Vector3(0, 2.2f, 0.69f);
        }
    }

    /// <summary>
    /// Steps the station backward: 0 wraps to 100, 100 goes to 50, and 50 goes to 0.
    /// </summary>
    public void Backward()
    {
        if (transform.position.x == 0)
        {
            camera.transform.position = new Vector3(100, 2.2f, 0.69f);
        }
        else if (transform.position.x == 50)
        {
            camera.transform.position = new Vector3(0, 2.2f, 0.69f);
        }
        else if (transform.position.x == 100)
        {
            camera.transform.position = new Vector3(50, 2.2f, 0.69f);
        }
    }

    /// <summary>
    /// Scene 3 is loaded whichever truck is chosen. Only the static flags tell that scene which
    /// truck was picked.
    /// </summary>
    public void Select()
    {
     
        if (transform.position.x == 0)
        {
            Application.LoadLevel(3);
            red = true;
            green = false;
            blue = false;
        }
        if (transform.position.x == 50)
        {
            red =false;
            green = true;
            blue = false;
            Application.LoadLevel(3);
        }
        if (transform.position.x == 100)
        {
            red = false;
            green = false;
            blue = true;
           Application.LoadLevel(3);
        }
    }

}
