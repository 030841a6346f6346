using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attaching this component adds no behaviour, since Start and Update are empty.
/// </summary>
public class TipControl : MonoBehaviour {

	private int random;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}
}
