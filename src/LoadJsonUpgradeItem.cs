/*
 * Reads the missile, shield and support upgrade tables from three JSON text assets into public
 * fields of an object that persists across scenes. Awake publishes the instance, but the tables
 * are filled only in Start, so readers must wait until after Start has run. Each loader logs its
 * errors and leaves its field as it was.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoadJsonUpgradeItem : MonoBehaviour
{
    public static LoadJsonUpgradeItem instance;
    public UpgradeMissile upgradeMissile;

    public UpgradeSupport upgradeSupport;

    public UpgradeShield upgradeShield;

    private void Awake()
    {
        // This is assigned without a duplicate check, so the last instance to wake wins.
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        // This is created first so that upgradeMissile is not null even if its load fails; shield
        // and support stay null in that case.
        upgradeMissile = new UpgradeMissile();
        LoadUpgradeMissile();
        LoadUpgradeShield();
        LoadUpgradeSupport();
    }

    #region Missiles
    private void LoadUpgradeMissile()
    {
        try
        {
            string readString = Resources.Load<TextAsset>("Json/Item/ItemMissile").text;
            upgradeMissile = JsonConvert.DeserializeObject<UpgradeMissile>(readString);
        }
        catch (Exception error)
        {
            Debug.Log(error.ToString());
        }
    }

    /// <summary>
    /// Newtonsoft matches these properties to JSON keys by name, and the upgrade list holds the
    /// entries in the order of the JSON array.
    /// </summary>
    public class UpgradeMissile
    {
        public bool isReaded { get; set; }
        public List<Missile> upgrade { get; set; }
    }

    public class Missile
    {
        public string upgrade { get; set; }
        public int cost { get; set; }
        public int attack { get; set; }
        public int speed { get; set; }
        public int number { get; set; }
    }
    #endregion

    #region Shield
    private void LoadUpgradeShield()
    {
        try
        {
            string readString = Resources.Load<TextAsset>("Json/Item/ItemShield").text;
            upgradeShield = JsonConvert.DeserializeObject<UpgradeShield>(readString);
        }
        catch (Exception error)
        {
            Debug.Log(error.ToString());
        }
    }

    public class UpgradeShield
    {
        public bool isReaded { get; set; }
        public List<Shield> upgrade { get; set; }
    }

    public class Shield
    {
        public string upgrade { get; set; }
        public int cost { get; set; }
        public int defend { get; set; }
        public int duration { get; set; }
    }
    #endregion

    #region Support
    private void LoadUpgradeSupport()
    {
        try
        {
            string readString = Resources.Load<TextAsset>("Json/Item/ItemSupport").text;
            upgradeSupport = JsonConvert.DeserializeObject<UpgradeSupport>(readString);
        }
        catch (Exception error)
        {
            Debug.Log(error.ToString());
        }
    }

    public class UpgradeSupport
    {
        public bool isReaded { get; set; }
        public List<Support> upgrade { get; set; }
    }

    public class Support
    {
        public string upgrade { get; set; }
        public int cost { get; set; }
        public int attack { get; set; }
        /// <summary>
        /// This is a float, unlike Missile.speed, so fractional speeds in the support JSON are
        /// kept.
        /// </summary>
        public float speed { get; set; }
        public int duration { get; set; }
    }
    #endregion
}
