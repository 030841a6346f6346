/*
 * Pops the object up to a scale of 1.4 by 1.5 over 0.12 s; disabling resets it to 0.3, so each
 * re-enable replays the growth unless a tween is still running.
 */
using UnityEngine;

public class Dan1Controller : MonoBehaviour {
	private float offset;
	
	
	// Use this for initialization
	void Start () {
		int Levels=PlayerPrefs.GetInt("level",1);
		float x=Levels-1;
		
		Vector3 vt=new Vector3(1.4f,1.5f,1);
		LeanTween.scale(gameObject,vt,0.12f);	
	}
	
	void  OnDisable (){
		transform.localScale=new Vector3(0.3f,0.3f,1);
	}
	void OnEnable(){
		if(!LeanTween.isTweening(this.gameObject)){
			Vector3 vt1=new Vector3(1.4f+(offset*0.2f),1.5f+(0.2f*offset),1);
			LeanTween.scale(gameObject,vt1,0.12f);
		}		
	}
	
	
	
}
