/*
 * Moves one enemy along a named iTween path for timeRun seconds after timeDelay, at linear speed,
 * facing along the path.
 */
using UnityEngine;

public class MoveObj
{
	
	public float timeRun;
	public float timeDelay;
	public int pathType;
	public string pathName;  
	private EnemyControl enemy;
	public MoveObj(EnemyControl enemy){
		this.enemy = enemy;
	}
	public  void  Tween(){
		// When the wave's pathType is 1, the facing rotation is limited to the z axis.
		if(WaveControl.instance.pathType==1)
		{		
			iTween.MoveTo(enemy.gameObject,iTween.Hash("path",iTweenPath.GetPath(pathName),"time",timeRun,"delay",timeDelay,"axis","z","orienttopath",true,"looktime",0.1f,"easetype",iTween.EaseType.linear));
		}
		else
		{		
			iTween.MoveTo(enemy.gameObject,iTween.Hash("path",iTweenPath.GetPath(pathName),"time",timeRun,"delay",timeDelay,"orienttopath",true,"looktime",0.1f,"easetype",iTween.EaseType.linear));
		}
	}
}
