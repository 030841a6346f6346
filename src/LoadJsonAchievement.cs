/*
 * Loads the achievement definitions from a JSON text asset into a singleton that persists across
 * scenes. A static flag in Constants makes later scene loads skip the reload. The data classes
 * below mirror the JSON shape for Newtonsoft.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoadJsonAchievement : MonoBehaviour
{
    public static LoadJsonAchievement instance;
    public ArchievementList archiement;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // Destroy takes effect at the end of the frame, so a duplicate still runs the lines
            // below.
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
        if (!Constants.isLoadAchievement)
        {
            LoadJsonDataArchiement();
            // The flag is set even if loading failed, because errors are only logged.
            Constants.isLoadAchievement = true;
        }
    }

    public void LoadJsonDataArchiement()
    {
        try
        {
            string readString = Resources.Load<TextAsset>("Json/Archievement").text;
            archiement = JsonConvert.DeserializeObject<ArchievementList>(readString);
        }
        catch (Exception error)
        {
            Debug.Log(error.ToString());
        }
    }

}

public class ArchievementList
{
    public bool isReaded { get; set; }
    public List<Archievement> archiement { get; set; }
}
public class Archievement
{
    public string id { get; set; }
    public string name { get; set; }
    public int reward { get; set; }
    public int require { get; set; }
    public int progress { get; set; }
}
