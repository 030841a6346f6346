using UnityEngine;


public class DuoiDan6Control : MonoBehaviour
{	
	// Use this for initialization
	void Start (){		
		// Destroys the object 1.8 seconds after it first starts.
		Destroy(gameObject,1.8f);	
	}
}
