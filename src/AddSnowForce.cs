/*
 * Once RefuseThebrake has seen a speed above SpeedLimit and then a speed below 5, FixedUpdate
 * pushes the Rigidbody forward with constant acceleration each physics step until about sixteen
 * counted seconds pass.
 */
using UnityEngine;

public class AddSnowForce : MonoBehaviour {
	public static AddSnowForce instance;
	public Rigidbody Rb;
	public bool SnowSkidActive = true,RefuseTheBrake;
	bool reachTheValue;
	public float Forcepower=50,SpeedLimit;
	int TimeTohold;
	float tenths;
	float sec;

	void Awake(){
		instance = this;
	}

	void Start () {
		Rb = this.GetComponent<Rigidbody> ();
	}
	
	void FixedUpdate () {
		if (RefuseTheBrake) {
			// Counts tenths of a second, so sec counts roughly whole seconds.
			tenths += Time.deltaTime * 10;
			if (tenths > 10) {
				tenths = 0;
				  sec	+= 1;	
			}
			// With TimeTohold at 15, the boost stops when sec reaches 16, and clearing
			// reachTheValue means a new overspeed is needed to start it again.
			if (sec > TimeTohold) {
                RefuseTheBrake = false;
                reachTheValue = false;
                    }
			
			Rb.AddForce (transform.forward * Forcepower, ForceMode.Acceleration);
		}
	}	
	
	public void RefuseThebrake(float speed)
	{
		if (SnowSkidActive == false) {
			return;
		}

		if (SpeedLimit < speed) {
			reachTheValue = true;
		}

		if (reachTheValue == true && speed < 5) {
			TimeTohold = 15;
			sec = 0;
			RefuseTheBrake = true;
		}
	}
    
}
