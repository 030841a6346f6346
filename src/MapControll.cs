/*
 * Turns on one scenery object chosen by the current level's range, plus rain for jungle, volcano
 * and sea, then resets firing and loads enemy and level data.
 */
using UnityEngine;
public class MapControll : MonoBehaviour
{
    public static MapControll instance;
    public GameObject machine, darkSky, jungle, volcano, meadow, desert, galaxy, sea, rainEffect;
    public int level;
    void Awake()
    {
        instance=this;
        level=(int)Constants.currentLevel;
        // The ranges cover 1 to 60 without gaps, so a level outside them shows no scenery.
        if(level>=1&&level<=8)machine.SetActive(true);
        if(level>=9&&level<=16)darkSky.SetActive(true);
        if(level>=17&&level<=23){jungle.SetActive(true);rainEffect.SetActive(true);}
        if(level>=24&&level<=30){volcano.SetActive(true);rainEffect.SetActive(true);}
        if(level>=31&&level<=38)meadow.SetActive(true);
        if(level>=39&&level<=45)desert.SetActive(true);
        if(level>=46&&level<=53)galaxy.SetActive(true);
        if(level>=54&&level<=60){sea.SetActive(true);rainEffect.SetActive(true);}
    }
     void Start()
    {
        Constants.isFire=false;
        LoadJson.instance.LoadJsonDataEnemy();
        // For example, level 12 loads "LevelData12".
        LoadJson.instance.LoadJsonDataLevel("LevelData"+level);
    }
}
