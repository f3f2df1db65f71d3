/*
 * Reads and writes the player's saved values through PlayerPrefs: the getters that take a default
 * store it when the key is missing, booleans are kept as the ints 0 and 1, and Flush writes
 * everything out.
 */
using UnityEngine;

/// <summary>
/// 玩家游戏状态存储 (键为 GameDataKey 的名称, 保存在 PlayerPrefs)
/// </summary>
public static class PlayerGameStatusSys
{
	public static int GetInt (string key)
	{
		// A missing key gives 0, PlayerPrefs's own default.
		return PlayerPrefs.GetInt (key);
	}

	/// <summary>
	/// 没有该键时保存并返回默认值
	/// </summary>
	public static int GetInt (string key, int defaultValue)
	{
		// Writing the default means later reads that take no default, such as GetInt(key), see it
		// too; a value already stored, even 0, is kept.
		if (!PlayerPrefs.HasKey (key)) {
			PlayerPrefs.SetInt (key, defaultValue);
		}
		return PlayerPrefs.GetInt (key, defaultValue);
	}

	public static float GetFloat (string key)
	{
		return PlayerPrefs.GetFloat (key);
	}

	public static float GetFloat (string key, float defaultValue)
	{
		if (!PlayerPrefs.HasKey (key)) {
			PlayerPrefs.SetFloat (key, defaultValue);
		}
		return PlayerPrefs.GetFloat (key, defaultValue);
	}

	public static string GetString (string key)
	{
		return PlayerPrefs.GetString (key);
	}

	public static string GetString (string key, string defaultValue)
	{
		if (!PlayerPrefs.HasKey (key)) {
			PlayerPrefs.SetString (key, defaultValue);
		}
		return PlayerPrefs.GetString (key, defaultValue);
	}

	/// <summary>
	/// 布尔值以 0/1 保存
	/// </summary>
	public static bool GetBool (string key, bool defaultValue)
	{
		// Only a stored 1 reads as true; a stored 2 or -1 reads as false.
		return GetInt (key, defaultValue ? 1 : 0) == 1;
	}

	public static void SetInt (string key, int value)
	{
		PlayerPrefs.SetInt (key, value);
	}

	public static void SetFloat (string key, float value)
	{
		PlayerPrefs.SetFloat (key, value);
	}

	public static void SetString (string key, string value)
	{
		PlayerPrefs.SetString (key, value);
	}

	public static void SetBool (string key, bool value)
	{
		PlayerPrefs.SetInt (key, value ? 1 : 0);
	}

	/// <summary>
	/// 写入存储
	/// </summary>
	public static void Flush ()
	{
		PlayerPrefs.Save ();
	}
}
