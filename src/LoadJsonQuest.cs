/*
 * Loads one level's quest list on demand from a JSON asset named by the caller; Awake only sets up
 * the persistent singleton.
 */
using Newtonsoft.Json;
using System;
using UnityEngine;

public class LoadJsonQuest : MonoBehaviour
{
    public static LoadJsonQuest instance;
    public QuestList quest;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    public void LoadJsonDataQuest(string questLevel)
    {
        try
        {
            // A missing asset throws here, and the catch logs it, so quest keeps its previous
            // value.
            string readString = Resources.Load<TextAsset>("Json/Quest/" + questLevel).text;
            quest = JsonConvert.DeserializeObject<QuestList>(readString);
        }
        catch (Exception error)
        {
            Debug.Log(error.ToString());
        }
    }

}
