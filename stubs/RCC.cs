// Stand-in for the car-controller asset (RCC): the fields that the game's scripts read and write,
// nothing more; no car is driven here.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour {
	public float maxspeed;
	public float speed;
}

public class RCC_AICarController : MonoBehaviour { }

public class RCC_UIController : MonoBehaviour {
	public bool pressing;
}

public class RCC_Settings {
	public static RCC_Settings Instance = new RCC_Settings ();
	public bool useSteeringWheelForSteering;
	public bool useAccelerometerForSteering;
}
