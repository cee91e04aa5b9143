/*
 * Escape toggles a shared quit flag, which Update copies each frame into the Animator's "Exit"
 * bool; Yes quits the application and No toggles the flag back.
 */
using UnityEngine;

public class Exit : MonoBehaviour {

	/// <summary>
	/// Static, so every Exit instance reads and toggles the same flag.
	/// </summary>
	public static bool isQuit = false;

	Animator anim;
	
	// Use this for initialization
	void Awake () {
		anim = this.GetComponent<Animator>();

	}
	
	// Update is called once per frame
	void Update () {
		if (isQuit == true)
		{
			anim.SetBool ("Exit", true);
		}

		if (isQuit == false)
		{
			anim.SetBool ("Exit", false);
		}
	
		// This runs after the SetBool calls, so the Animator sees the toggle on the next frame.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			isQuit = !isQuit;

		}
	
	}

	public void Yes()
	{
		Application.Quit ();
	
	}

	public void No()
	{
		print ("No");
		isQuit = !isQuit;
	}
}
