// Stands in for the car kit's VehicleControl: the speed, torque and shift power that VehicleCamera reads.
using UnityEngine;

public class VehicleControl : MonoBehaviour {
	public float speed, curTorque;
	public CarSetting carSetting = new CarSetting();
	public class CarSetting { public float shiftPower; }
}
