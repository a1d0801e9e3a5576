// Replacement for PlayerPrefsX, written from its callers: an int array kept in PlayerPrefs under
// the same key, as "1,0,0,0".
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] intArray)
	{
		PlayerPrefs.SetString(key, string.Join(",", intArray));
	}

	public static int[] GetIntArray(string key)
	{
		string text = PlayerPrefs.GetString(key);
		return text == "" ? new int[0] : text.Split(',').Select(int.Parse).ToArray();
	}
}
