// Stands in for the car controller CarControllerV2: the top speed and engine torque that the nitro boosts.
using UnityEngine;

public class CarControllerV2 : MonoBehaviour {
	public float maxSpeed, EngineTorque;
}
