/*
 * Value reads the keyed PlayerPrefs entry, falling back to the field; setters update both, and the
 * int conversion and ToString read Value.
 */
using UnityEngine;

// Int holder; with a key its value lives in PlayerPrefs.
public class SecureInt
{
	int value;
	string key;

	public SecureInt(int value, string key = null)
	{
		this.value = value;
		this.key = key;
	}

	public int Value
	{
		// The field is the fallback, so after PlayerPrefs is cleared the last value set comes
		// back.
		get { return key == null ? value : PlayerPrefs.GetInt(key, value); }
		set
		{
			this.value = value;
			if (key != null)
			{
				PlayerPrefs.SetInt(key, value);
			}
		}
	}

	public void setValue(int v)
	{
		Value = v;
	}

	public static implicit operator int(SecureInt x)
	{
		return x.Value;
	}

	public override string ToString()
	{
		return Value.ToString();
	}
}
