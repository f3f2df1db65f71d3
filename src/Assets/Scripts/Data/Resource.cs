/*
 * Loads from Unity's Resources folder; GetGameObject keeps the loaded original in GlobalCacheSys
 * under its OrignalObjectName, so a later call with that name skips the load and ignores path.
 */
using UnityEngine;

/// <summary>
/// 资源加载, 原始对象保存在 GlobalCacheSys
/// </summary>
public static class Resource
{
	/// <summary>
	/// 获取原始对象, 第一次从 Resources 加载
	/// </summary>
	public static GameObject GetGameObject (string path, OrignalObjectName name)
	{
		GameObject obj = GlobalCacheSys.GetOrignalObject (name);
		if (obj == null) {
			obj = Resources.Load (path) as GameObject;
			GlobalCacheSys.AddCacheGameOrignalObject (name, obj);
		}
		return obj;
	}

	public static Object LoadResource (string path)
	{
		return Resources.Load (path);
	}

	public static Object[] LoadResourceAll (string path)
	{
		return Resources.LoadAll (path);
	}
}
