/*
 * Pairs a tag string with a sprite; it is serializable so Unity can store it in fields.
 */
using UnityEngine;

[System.Serializable]
public struct ItemType 
{
	public string tag; //for integration
	public Sprite sprite;
}
