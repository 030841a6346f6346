/*
 * Loads translated UI text from a JSON resource when Constants.language is "ThaiLan" and copies it
 * into the StringLanguage singleton. It survives scene loads. StringLanguage.instance must already
 * be set when this Awake runs; otherwise the lookup throws, and the error is only logged.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class LoadJsonLanguage : MonoBehaviour
{

    public static LoadJsonLanguage instance;
    public ListLanguage language;
    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
        // This empty default stays in place when no language file is selected.
        language = new ListLanguage();
        if (Constants.language == "ThaiLan")
        {
            LoadJsonDataLanguage("ThaiLanLanguage");
        }

    }
    void Start()
    {

    }
    public void LoadJsonDataLanguage(string locationName)
    {
        try
        {
            // Loads "Json/<locationName>" from a Resources folder. A missing asset throws here,
            // and the exception is caught below.
            string content = Resources.Load<TextAsset>("Json/" + locationName).text;
            language = JsonConvert.DeserializeObject<ListLanguage>(content);
            Debug.Log("success:" + language.listLanguage.Count);
            for (int i = 0; i < language.listLanguage.Count; i++)
            {
                // Each entry is matched on the current English text of the field. After a
                // replacement, that field no longer matches its English key.
                if (language.listLanguage[i].name == StringLanguage.instance.STR_TOUCHTOPLAY)
                {
                    StringLanguage.instance.STR_TOUCHTOPLAY = language.listLanguage[i].content;
                    Debug.Log(StringLanguage.instance.STR_TOUCHTOPLAY);
                }
                if (language.listLanguage[i].name == StringLanguage.instance.STR_FIGHT)
                {
                    StringLanguage.instance.STR_FIGHT = language.listLanguage[i].content;
                    Debug.Log(StringLanguage.instance.STR_FIGHT);
                }
                if (language.listLanguage[i].name == StringLanguage.instance.STR_PAUSE)
                {
                    StringLanguage.instance.STR_PAUSE = language.listLanguage[i].content;
                    Debug.Log(StringLanguage.instance.STR_PAUSE);
                }
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("fail " + e);

        }
    }
    /// <summary>
    /// One name/content pair as deserialized from the JSON.
    /// </summary>
    public class Language
    {
        public string name { get; set; }
        public string content { get; set; }
    }
    public class ListLanguage
    {
        public bool isReaded { get; set; }
        public List<Language> listLanguage { get; set; }


    }
}
