/*
 * Runs the title menu: it shows the button group and hides the exit prompt at start, and swaps the
 * two when Escape is pressed. Its public methods serve as button callbacks that hide the prompt,
 * quit, load the gameplay scene or open store pages.
 */
using UnityEngine;

public class StartScene : MonoBehaviour {

    public GameObject buttons;
    public GameObject exitPanel;

    void Awake()
    {
        // Awake clears the ADManager flag before this menu's Start runs.
        ADManager.showInterstitial = false;
    }

	// Use this for initialization
	void Start () {
        exitPanel.gameObject.SetActive(false);
        buttons.gameObject.SetActive(true);
        // Time.timeScale persists across scene loads, so it is set back to 1 here in case the menu
        // is reached from a scene that stopped time.
        Time.timeScale = 1;
    }
	
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ADManager.BackPress();
            exitPanel.gameObject.SetActive(true);
            buttons.gameObject.SetActive(false);

        }
    }

    public void NO()
    { exitPanel.gameObject.SetActive(false);
        buttons.gameObject.SetActive(true);
    }
    public void Yes()
    {
        Application.Quit();
    }

    public void Play()
    {
        // Both banner sizes are hidden before scene index 2 loads.
        ADManager.HideNativeBanner("Large");
        ADManager.HideNativeBanner("Medium");
        Application.LoadLevel(2);
    }
    public void Rate()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.truckparking.transport.driver.freegame");
    }
    public void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

}
