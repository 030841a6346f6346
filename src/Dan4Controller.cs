/*
 * Pops the object up to a scale of 1.13 by 1.5 over 0.1 s and resets it to 0.1 on disable, so
 * re-enabling replays the tween.
 */
using UnityEngine;

public class Dan4Controller : MonoBehaviour {
	

	// Use this for initialization
	void Start () {
	
		Vector3 vt=new Vector3(1.13f,1.5f,1);
		LeanTween.scale(gameObject,vt,0.1f);	
	}

	void  OnDisable (){
		transform.localScale=new Vector3(0.1f,0.1f,1);
	}
	void OnEnable(){
		if(!LeanTween.isTweening(this.gameObject)){
			Vector3 vt1=new Vector3(1.13f,1.5f,1);
			LeanTween.scale(gameObject,vt1,0.1f);
		}		
	}


}
