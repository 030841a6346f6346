/*
 * Turns the game's progress fields into UTF-8 JSON bytes with Newtonsoft and back; FromBytes
 * always builds a new instance.
 */
using System.Text;
using Newtonsoft.Json;

// Cloud-save payload, stored as UTF-8 JSON.
public class SaveData
{
	public int rocket;
	public int shield;
	public int support;
	public int levelCompleted;
	public int highScore;
	public int gold;
	public int energy;
	public int crystal;
	public int levelMissile;
	public int levelSupport;
	public int levelShield;
	public int[] levelPlane;
	public int[] lockPlane;
	public int[] levelScore;
	public int[] starLevel;

	public static byte[] ToBytes(SaveData data)
	{
		return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(data));
	}

	public static SaveData FromBytes(byte[] data)
	{
		// A field absent from the JSON keeps its default, so any of the arrays can come back null.
		return JsonConvert.DeserializeObject<SaveData>(Encoding.UTF8.GetString(data));
	}
}
