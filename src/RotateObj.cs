/*
 * Spins the object about its Z axis by speed degrees every frame.
 */
using UnityEngine;

public class RotateObj : MonoBehaviour
{
	public float speed;
	public bool counterClock;
	
	void Update()
	{
		if(counterClock){
			transform.Rotate(Vector3.forward * speed);
		}
		else{
			transform.Rotate(Vector3.forward * speed * (-1));
		}
		
	}
}
