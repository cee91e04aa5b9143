using System;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof (CarController))]
public class CarUserControl : MonoBehaviour
{
		/*Beschreibung:	Prüft alle Inputs auf dem Bildschirm, auf die Buttons Gas, brems ntitro, reverse, und auf den Lenkradbereich.
		*				Verschickt informationen an CarController, damit die entsprechenden aktionen verarbeitet werden können.
		*/
		public	Light 			light1; 
		public Light 			light2; 
		private Texture2D		wheelTexture;                                   // Lenkradtexture
		private	float 			wheelAngle;                                     // winkel des Lenkrads
		public  float 			maximumAngle = 500f;                            // maxwinkel des Lenkrads
		/// <summary>
		/// Sizes and positions are fractions of the screen read in Awake. For example, a
		/// 1920 px wide screen gives a 528 px wheel.
		/// </summary>
		private float 			wheelSize;                                      // grösse des Lenkradbereichs
		public	float 			SteeringAngle;									// lenkradwinkel
		public 	Vector2 		deltaPivot = Vector2.zero;                      // drehpunkt des Lenkrads
		private bool			wheelBeingHeld;                                 // ist das Lenkrad im bereich?
		public	Rect			wheelPosition;                                  // position des Lenkrads auf dem Screen
		private Vector2			wheelCenter;                                    // zentrum des Lenkrads auf dem Screen
		private float			wheelTempAngle;                                 // temporärer winkelbetrag des Lenkrads
		private float 			wheelFreeSpeed = 750.0f;                        // Geschwindikeit mit der das Steeringwheel zurück setzt
		public	static	float	turn;                                           // Lenkbetrag
		private	Texture2D		BrakeTextureReleased;                           // Texture des Brems Button
		private Texture2D		BrakeTexturePressed;                            // Texture des Brems Button
		private Texture2D		ActiveBrakeTexture;                             // Texture des Brems Button
		public 	bool 			BrakePressed;                                   // ist der Bremsbutton gedrückt
		private int 			BrakeTouchId;                                   // finger auf dem Bremsbutton
		/// <summary>
		/// -1 means no finger is being tracked.
		/// </summary>
		private int 			touchId = -1;                                   // input reader
		private	float 			BrakeX;                                         // position des Bremsbutton
		private float 			BrakeY;                                         // position des Bremsbutton
		private float 			BrakeWidth;                                     // grösse des Bremsbutton
		private float 			BrakeHeight;                                    // grösse des Bremsbutton
		private	Rect 			BrakeRect;                                      // rect des Bremsbutton
		private	Texture2D		AcceleratorTextureReleased;                     // Texture des Gas button
		private	Texture2D		AcceleratorTexturePressed;                      // Texture des Gas button
		private	Texture2D		ActiveAcceleratorTexture;                       // Texture des Gas button
		public bool 			AcceleratorPressed;                             // ist der Gasbutton gedrückt
		private int 			AcceleratorTouchId;                             // finger auf dem Gas button
		private	float 			AcceleratorX;                                   // position des Gas button
		private float 			AcceleratorY;                                   // position des Gas button
		private float 			AcceleratorWidth;                               // grösse des Gas button
		private float 			AcceleratorHeight;                              // grösse des Gas button
		private	Rect 			AcceleratorRect;                                // rect des Gas button
		public	bool 			TransmissionDrive = true;                       // vor/rückwärtsgang?
		private	Texture2D		TransmissionDriveTexture;                       // Texture des Gangwahlbutton
		private Texture2D		TransmissionReverseTexture;                     // Texture des Gangwähl button
		private	Texture2D		ActiveTransmissionTexture;                      // Texture des Gangwähl button
		private float 			TransmissionX;                                  // position des Gangwähl button
		private float 			TransmissionY;                                  // position des Gangwähl button
		private float 			TransmissionWidth;                              // grösse des Gangwähl button
		private float 			TransmissionHeight;                             // grösse des Gangwähl button
		private Rect 			TransmissionRect;                               // rect des Gangwähl button
		public 	static 	string 	current_level_name;                          // Aktuelles level
		public 	static 	float 	v;                                              // beschleunigung
		public 	static 	float 	h;                                              // lenkbetrag
		public	static	bool	breake;                                         // abbremsen
		public AudioClip transmission_switich_sound;
		private	CarController car;                                              // CarController referenz
		

		void Start() {
				// Normal light level; braking raises the intensity to 5.
				light1.intensity = 2; 
				light2.intensity = 2; 
				light1.range = 2; 
				light2.range = 2; 
				BrakeTextureReleased = Resources.Load ("Break") as Texture2D;               // initialisiert Texturen
				BrakeTexturePressed = Resources.Load ("Break_h") as Texture2D;              // initialisiert Texturen
				AcceleratorTextureReleased = Resources.Load ("Race") as Texture2D;          // initialisiert Texturen
				AcceleratorTexturePressed = Resources.Load ("Race_h") as Texture2D;         // initialisiert Texturen
				TransmissionDriveTexture = Resources.Load ("drive") as Texture2D;           // initialisiert Texturen
				TransmissionReverseTexture = Resources.Load ("rivers") as Texture2D;        // initialisiert Texturen
				wheelTexture = Resources.Load ("Steering") as Texture2D;
				v = 0f;
				h = 0f;
				ActiveTransmissionTexture = TransmissionDriveTexture;
				ActiveAcceleratorTexture = AcceleratorTextureReleased;
				ActiveBrakeTexture = BrakeTextureReleased;
				wheelBeingHeld = false;
				wheelPosition = new Rect(Screen.width * 0.025f, Screen.height - wheelSize - Screen.width * 0.025f, wheelSize, wheelSize);
				// Touch positions use a bottom-left origin while GUI rects use a top-left one, so
				// the centre's y is flipped here. It can then be compared directly with
				// touch.position.
				wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width * 0.5f, Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);
				wheelAngle = 0.0f;
				AcceleratorRect = new Rect(AcceleratorX, AcceleratorY, AcceleratorWidth, AcceleratorHeight);
				BrakeRect = new Rect(BrakeX, BrakeY, BrakeWidth, BrakeHeight);
				TransmissionRect = new Rect(TransmissionX, TransmissionY, TransmissionWidth, TransmissionHeight);
		}


		/// <summary>
		/// Awake runs before Start, and RequireComponent guarantees the CarController exists.
		/// </summary>
		void Awake()
		{
			car = GetComponent<CarController>();  // holt die referenz
			wheelSize = Screen.width * 0.275f;
			BrakeX = Screen.width * 0.75f;
			BrakeY = Screen.height * 0.82f;
			BrakeWidth = Screen.width * 0.1f;
			BrakeHeight = Screen.height * 0.17f;
			AcceleratorX = Screen.width * 0.89f;
			AcceleratorY = Screen.height * 0.65f;
			AcceleratorWidth = Screen.width * 0.1f;
			AcceleratorHeight = Screen.height * 0.34f;
			TransmissionX = Screen.width * 0.9f;
			TransmissionY = Screen.height * 0.36f;
			TransmissionWidth = Screen.width * 0.075f;
			TransmissionHeight = Screen.height * 0.267f;
		}

	     
		void Update()
		{

		    // Copied every frame into a static so other scripts can read the current level name.
		    current_level_name = Application.loadedLevelName;                               // holt den später betretenden level name
			if (wheelBeingHeld) {
				Vector2 touchPosition = Vector2.zero;
				foreach (var touch in Input.touches) {
					if (touch.fingerId == touchId) {
						touchPosition = touch.position;
						if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
							wheelBeingHeld = false;
						}
					}
				}
				// Vector2.Angle is unsigned (0 to 180), so the side of the centre the finger is on
				// decides the sign below.
				float angle = Vector2.Angle(Vector2.up, touchPosition - wheelCenter);           // frägt den Winkel Lenkrad ein
				// Within 20 px of the centre the angle jumps wildly, so small offsets there do not
				// turn the wheel.
				if (Vector2.Distance(touchPosition, wheelCenter) > 20.0f) {       
					if (touchPosition.x > wheelCenter.x) {
						// Only the change since last frame is added, so the wheel can turn past a
						// full circle, up to maximumAngle (500 degrees).
						wheelAngle -= angle - wheelTempAngle;													    // aktualisiert den Winkel des Lenkrads
					}
					else {
						wheelAngle += angle - wheelTempAngle;														// aktualisiert den Winkel des Lenkrads
					}
				}
				if (wheelAngle > maximumAngle) {
					wheelAngle = maximumAngle;
				}
				else if (wheelAngle < -maximumAngle) {
					wheelAngle = -maximumAngle;
				}
				// Kept as the reference for next frame's change.
				wheelTempAngle = angle;
			}
			else {
				foreach (var touch in Input.touches) {
					if (touch.phase == TouchPhase.Began) {
						// The touch y is flipped into GUI space before testing against
						// wheelPosition, which is a GUI rect.
						if (wheelPosition.Contains (new Vector2 (touch.position.x, Screen.height - touch.position.y))) {
							wheelBeingHeld = true;
							wheelTempAngle = Vector2.Angle (Vector2.up, touch.position - wheelCenter); // setzt den Temporären winkelbetrag
							touchId = touch.fingerId;
						}
					}
				}
				if (!Mathf.Approximately (0, wheelAngle)) { // wenn das Lenkrad nicht im 0grad ist dann im mit der vordefinierten geschwindikeit zurückstellen
					// At 750 degrees per second and 60 fps this is 12.5 degrees per frame, so a
					// wheel at 500 returns to centre in about 0.67 s.
					float deltaAngle = wheelFreeSpeed * Time.deltaTime;
					// A step larger than the remaining angle snaps to 0 so the wheel does not
					// swing past centre.
					if (Mathf.Abs (deltaAngle) > Mathf.Abs (wheelAngle)) {
						wheelAngle = 0.0f;	// falls grösser als der winkel einfach auf 0 setzen
					}
					else if (wheelAngle > 0) {
						wheelAngle -= deltaAngle;
					}
					else {																							// zurückstellen
						wheelAngle += deltaAngle;
					}
				}
			}
			SteeringAngle = wheelAngle;																		// aktualisiert den aktuellen Winkel
			for (int cTouchIndex = 0; cTouchIndex < Input.touchCount; cTouchIndex++) {
				// The gear flips, and its clip plays, once, when a touch ends inside.
				if (TransmissionRect.Contains (Input.GetTouch (cTouchIndex).position + new Vector2 (0, 0))) {  // falls touch auf Getriebe button
					print ("Clicked On Transmission");
					if (Input.GetTouch (cTouchIndex).phase == TouchPhase.Ended) {
						GetComponent<AudioSource>().clip = transmission_switich_sound;
						GetComponent<AudioSource>().Play ();
						TransmissionDrive = !TransmissionDrive;                                                         // aktualisiert die Gangwahl
						if (TransmissionDrive) {
							ActiveTransmissionTexture = TransmissionDriveTexture;                                       // und falls TransmissionDrive = vorwärtsgang anzeigen
						} else {
							ActiveTransmissionTexture = TransmissionReverseTexture;                                     // falls TransmissionDrive = nein rückwärtsgang anzeigen
						}
					}
				}
				// The rect is in GUI coordinates, and the touch y is shifted rather than flipped.
				// For the gas button, the offset is 0.66 of the screen height and the rect spans
				// 0.65 to 0.99 of it. That means touches in the bottom 33 % of the screen hit it.
				// The finger that pressed a button also releases it after sliding off.
				if (AcceleratorRect.Contains (Input.GetTouch (cTouchIndex).position + new Vector2 (0, Screen.height - AcceleratorHeight))
					|| (AcceleratorPressed && Input.GetTouch (cTouchIndex).fingerId == AcceleratorTouchId)) { // falls touch auf Beschleunigerbutton
					print ("Clicked On Accelerator");

					if (Input.GetTouch (cTouchIndex).phase == TouchPhase.Began) {
						AcceleratorPressed = true;
						AcceleratorTouchId = Input.GetTouch (cTouchIndex).fingerId;
						ActiveAcceleratorTexture = AcceleratorTexturePressed;
						if (TransmissionDrive) {
							v = 1.0f;											// falls vorwärtsgang max beschleunigung
						} else {
							v = -1.0f;											// falls rückwärtsgang max beschleunigung
							// Brake and reverse gas both set v to -1, and breake is the only field
							// here that differs between them.
							breake = false;
						}
					} else if (Input.GetTouch (cTouchIndex).phase == TouchPhase.Ended) {
						AcceleratorPressed = false;
						ActiveAcceleratorTexture = AcceleratorTextureReleased;
						v = 0.0f;												// kein gas und keine beschleunigung
					}
				}
				if (BrakeRect.Contains (Input.GetTouch (cTouchIndex).position + new Vector2 (0, Screen.height - BrakeHeight))
					|| (BrakePressed && Input.GetTouch (cTouchIndex).fingerId == BrakeTouchId)) { // falls touch auf Bremsbutton
					light1.intensity = 5; 
					light2.intensity = 5; 
					light1.range = 2; 
					light2.range = 2; 
					print ("Clicked On Brake");
					if (Input.GetTouch (cTouchIndex).phase == TouchPhase.Began) {
						BrakePressed = true;
						BrakeTouchId = Input.GetTouch (cTouchIndex).fingerId;
						ActiveBrakeTexture = BrakeTexturePressed;
						breake = true;
						v = -1f;											// starkes abbremsen
					} else if (Input.GetTouch (cTouchIndex).phase == TouchPhase.Ended) {
						light1.intensity = 2; 
						light2.intensity = 2; 
						light1.range = 2; 
						light2.range = 2; 
						BrakePressed = false;
						ActiveBrakeTexture = BrakeTextureReleased;
						v = 0.0f;												// kein abbremsen
					}
				} else if (!BrakePressed) {
					// Another touch while the brake is held leaves the brake lights on.
					light1.intensity = 2; 
					light2.intensity = 2; 
					light1.range = 2; 
					light2.range = 2; 
				}

			}
		}
		void OnGUI() 
		{    
			// turn is written here and read in FixedUpdate.
			turn = GetAngle();
			Matrix4x4 backupMatrix = GUI.matrix;
			// Negative because the GUI rotation runs the other way to wheelAngle.
			GUIUtility.RotateAroundPivot(-wheelAngle, wheelPosition.center + deltaPivot);
			GUI.DrawTexture (wheelPosition, wheelTexture);                                      // zeichnet das lenkrad

			// Restoring the matrix keeps the buttons below from being rotated with the wheel.
			GUI.matrix = backupMatrix;

			GUI.DrawTexture (new Rect(TransmissionX,TransmissionY,TransmissionWidth,TransmissionHeight), ActiveTransmissionTexture); // und den rest
			GUI.DrawTexture (new Rect(AcceleratorX,AcceleratorY,AcceleratorWidth,AcceleratorHeight), ActiveAcceleratorTexture);
			GUI.DrawTexture (new Rect(BrakeX,BrakeY,BrakeWidth,BrakeHeight), ActiveBrakeTexture);


		}

	public float GetAngle()
	{
		return wheelAngle;														// lenkbetrag
	}




		void FixedUpdate()
		{
			// pass the input to the car!
			h = -turn/400.0f;
			car.Move (h, v);														// übergibt richtung und beschleunigung und übergibt diese an den Carcontroller
		}


}
