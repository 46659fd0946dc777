/*
 * Spins this object about its local z axis at 220 degrees per second.
 */
using UnityEngine;

public class WheelRotation : MonoBehaviour {

	private int speed = 220;

	void Update(){

		transform.Rotate (0f, 0f, -speed * Time.deltaTime);
	}
}
