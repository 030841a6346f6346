/*
 * Plain data holders for a quest and a quest list with a read flag and an energy value. All
 * properties are auto-implemented with public getters and setters.
 */
using System.Collections.Generic;
using UnityEngine;

public class Quest
{
    public string id { get; set; }

    public string name { get; set; }

    public int require { get; set; }

    public int reward { get; set; }

	public string rewardInfo { get; set; }

    public string detail { get; set; }

    public float index { get; set; }
}

public class QuestList
{
    public bool isReaded { get; set; }

    public int energy { get; set; }

    /// <summary>
    /// Starts out null, because no initializer creates the list.
    /// </summary>
    public List<Quest> listQuest { get; set; }
}
