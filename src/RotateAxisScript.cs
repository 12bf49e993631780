/*
 * Spins the object about one local axis chosen by my_achse, at a random speed of 10 to 50 degrees
 * per second picked once in Start.
 */
using UnityEngine;

[System.Serializable]
public class RotateAxisScript : MonoBehaviour {
	
	public achse my_achse;
	private float speed; // random von Start() bestimmen
	
	void Start() {
		speed = Random.Range(10.0f, 50.0f);
	}

	void Update () {
		switch(my_achse)
		{
		case achse.x:
			transform.Rotate(speed * Time.deltaTime, 0, 0);
			break;
		case achse.y:
			transform.Rotate(0, speed * Time.deltaTime, 0);
			break;
		case achse.z:
			transform.Rotate(0, 0, speed * Time.deltaTime);
			break;
		}
	}
}
