using UnityEngine;

/// <summary>
/// Drives the truck for CarUserControl: v builds the speed up towards maxSpeed (or down to
/// -maxReverseSpeed), the speed rolls back to 0 when v is 0, and the heading turns with h in
/// proportion to the speed. The transform moves along its heading.
/// </summary>
public class CarController : MonoBehaviour {

	public float maxSpeed = 10f;                 // höchstgeschwindigkeit vorwärts
	public float maxReverseSpeed = 5f;           // höchstgeschwindigkeit rückwärts
	public float acceleration = 5f;              // beschleunigung pro sekunde
	public float rollOff = 3f;                   // verzögerung ohne gas pro sekunde
	public float turnRate = 8f;                  // grad pro sekunde je lenkbetrag und geschwindigkeit
	public float CurrentSpeed;                   // aktuelle geschwindigkeit

	public void Move(float h, float v)
	{
		if (v != 0)
		{
			CurrentSpeed = Mathf.Clamp(CurrentSpeed + v * acceleration * Time.deltaTime, -maxReverseSpeed, maxSpeed);
		}
		else
		{
			CurrentSpeed = Mathf.MoveTowards(CurrentSpeed, 0, rollOff * Time.deltaTime);
		}
		transform.Rotate(0, h * turnRate * CurrentSpeed * Time.deltaTime, 0);
		transform.position += transform.forward * (CurrentSpeed * Time.deltaTime);
	}
}
