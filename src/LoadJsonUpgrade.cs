/*
 * Awake keeps one instance across scenes and loads the plane list once. Each plane's detail, cost
 * and name go into three arrays of equal length, so one index reads all three.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

// Plane table, 0-based by plane: unlock type, price and name.
public class LoadJsonUpgrade : MonoBehaviour
{
    public static LoadJsonUpgrade instance;
    public string[] detail;
    public int[] cost;
    public string[] namePlane;

    private void Awake()
    {
        // A later copy is destroyed before it can load, so the arrays are not rebuilt.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
        LoadJsonDataUpgrade();
    }

    public void LoadJsonDataUpgrade()
    {
        try
        {
            string readString = Resources.Load<TextAsset>("Json/UpgradePlane").text;
            List<Plane> planes = JsonConvert.DeserializeObject<PlaneList>(readString).plane;
            // If loading throws before this point, the arrays keep their earlier values, or stay
            // null on the first load.
            detail = new string[planes.Count];
            cost = new int[planes.Count];
            namePlane = new string[planes.Count];
            for (int i = 0; i < planes.Count; i++)
            {
                detail[i] = planes[i].detail;
                cost[i] = planes[i].cost;
                namePlane[i] = planes[i].name;
            }
        }
        catch (Exception error)
        {
            Debug.Log(error.ToString());
        }
    }

    /// <summary>
    /// Matches a JSON object holding a plane array.
    /// </summary>
    public class PlaneList
    {
        public List<Plane> plane { get; set; }
    }

    public class Plane
    {
        public string detail { get; set; }
        public int cost { get; set; }
        public string name { get; set; }
    }
}
