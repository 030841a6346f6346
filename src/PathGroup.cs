/*
 * Registers itself as a static instance and, in Awake, copies the first node of each path's
 * iTweenPath into a fixed 50-slot array.
 */
using UnityEngine;

public class PathGroup : MonoBehaviour {
	public static PathGroup instance;
	public GameObject[] pathList;
	public Vector3[] posPathList;

	void Awake () {
		instance = this;
		posPathList = new Vector3[50];
		for (int i=0; i < pathList.Length; i++) {
			posPathList[i] = pathList[i].GetComponent<iTweenPath>().nodes[0];
		}		
	}
}
