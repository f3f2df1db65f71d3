using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 全局变量缓存系统
/// </summary>
public static class GlobalCacheSys
{

    /// <summary>
    /// 游戏对象缓存
    /// </summary>
    public static Dictionary <int, GameObjectConfig> gameObjectCache = new Dictionary<int, GameObjectConfig>();
    /// <summary>
    /// 原始对象缓存
    /// </summary>
    private static Dictionary<OrignalObjectName, GameObject> gameObjectOrignal = new Dictionary<OrignalObjectName, GameObject>();

    /// <summary>
    /// 获取一个可以使用的游戏对象
    /// </summary>
    /// <returns>The game object.</returns>
    public static GameObject GetGameObject(ResourceName name)
    {
        GameObject obj=null;
        // The first free entry with this name is marked used and returned. The result is null when
        // none is free. Dictionary enumeration order decides which match wins.
        foreach (KeyValuePair<int, GameObjectConfig> kv in gameObjectCache)
        {
            if (kv.Value.resName == name && kv.Value.isUsed == false)
            {
                obj = kv.Value.obj;

                // This changes a field of the stored entry, not the dictionary itself. The loop
                // exits at once in any case.
                SetGameObjectIsUsed(obj.GetInstanceID(), true);
                break;
            }
        }
        return obj;
    }

    /// <summary>
    /// 按名称获取游戏对象,不管是否被使用
    /// </summary>
    /// <returns>The game object.</returns>
    /// <param name="name">Name.</param>
    public static GameObject GetGameObjectIgnoreIsUse(ResourceName name)
    {
        GameObject obj = null;
        // Unlike GetGameObject, this returns a match even if it is in use and does not mark it.
        foreach (KeyValuePair<int, GameObjectConfig> kv in gameObjectCache)
        {
            if (kv.Value.resName == name)
            {
                obj = kv.Value.obj;
                break;
            }
        }
        return obj;
    }

    /// <summary>
    /// 根据缓存类型取出的其中游戏对象
    /// </summary>
    /// <returns>The game objects.</returns>
    /// <param name="cacheType">Cache type.</param>
    public static List<GameObject> GetGameObjects(GlobalCacheType cacheType)
    {
        List<GameObject> cacheGameObjectList = new List<GameObject>();
        foreach (KeyValuePair<int, GameObjectConfig> kv in gameObjectCache)
        {
            if (kv.Value.cacheType == cacheType)
            {
                cacheGameObjectList.Add(kv.Value.obj);
            }
        }
        return cacheGameObjectList;
    }

    /// <summary>
    /// 添加要缓存的游戏对象
    /// </summary>
    /// <param name="obj">Object.</param>
    public static void AddCacheGameObject(GameObject obj, ResourceName name, GlobalCacheType cacheType)
    {
        // Entries start as in use and are keyed by instance ID. Adding the same object twice
        // throws. Release an entry with SetGameObjectIsUsed(id, false).
        gameObjectCache.Add(obj.GetInstanceID(), new GameObjectConfig(obj, name, true, cacheType));
    }

    /// <summary>
    /// 添加要缓存的对象
    /// </summary>
    /// <param name="name">Name.</param>
    /// <param name="obj">Object.</param>
    public static void AddCacheGameOrignalObject(OrignalObjectName name, GameObject obj)
    {
        // A name that is already present throws; use ClearObjectByOrignalCache first to replace
        // it.
        gameObjectOrignal.Add(name, obj);
    }

    /// <summary>
    /// 销毁游戏对象
    /// </summary>
    /// <param name="gameObjectID">Game object ID.</param>
    public static void DestroyGameObject(int gameObjectID)
    {
        if (gameObjectCache.ContainsKey(gameObjectID))
        {
            // Unity destroys the object at the end of the frame, but the entry is removed
            // immediately.
            GameObject.Destroy(gameObjectCache[gameObjectID].obj);
            gameObjectCache.Remove(gameObjectID);
        }
    }

    /// <summary>
    /// 设置游戏对象是否被使用
    /// </summary>
    /// <param name="gameObjectID">Game object ID.</param>
    /// <param name="isUsed">If set to <c>true</c> is used.</param>
    public static void SetGameObjectIsUsed(int gameObjectID, bool isUsed)
    {
        if (gameObjectCache.ContainsKey(gameObjectID))
        {
            // An unknown ID is ignored silently.
            gameObjectCache[gameObjectID].isUsed = isUsed;
        }
    }

    /// <summary>
    /// 获取原始对象
    /// </summary>
    /// <returns>The orignal object.</returns>
    /// <param name="name">Name.</param>
    public static GameObject GetOrignalObject(OrignalObjectName name)
    {
        GameObject obj = null;
        if (gameObjectOrignal.ContainsKey(name))
        {
            obj = gameObjectOrignal[name];
        }
        return obj;
    }

    /// <summary>
    /// 获取游戏对象缓存的总个数
    /// </summary>
    /// <returns>The GameObject cache count.</returns>
    public static int GetObjectCacheCount()
    {
        return gameObjectCache.Count;
    }

    /// <summary>
    /// 获取原始对象缓存的总个数
    /// </summary>
    /// <returns>The GameObject cache count.</returns>
    public static int GetOrignalCacheCount()
    {
        return gameObjectOrignal.Count;
    }

    /// <summary>
    /// 清除指定类型游戏对象缓存
    /// </summary>
    /// <param name="cacheType">Cache type.</param>
    public static void ClearAllCache(GlobalCacheType cacheType)
    {
        // ObstacleCar empties the whole object cache, entries of every cache type, without
        // destroying the objects. Other types fall through with no effect.
        switch (cacheType)
        {
            case GlobalCacheType.ObstacleCar:
                gameObjectCache.Clear();
                break;
            case GlobalCacheType.OrignalObject:
                gameObjectOrignal.Clear();
                break;
        }
    }

    /// <summary>
    /// 清除所有的游戏对象缓存
    /// </summary>
    public static void ClearAllGameObjectCache()
    {
        // Only the entries are dropped; the GameObjects themselves stay in the scene.
        gameObjectCache.Clear();
    }

    /// <summary>
    /// 根据原始名称清除GameObject对象
    /// </summary>
    /// <param name="name">Name.</param>
    public static void ClearObjectByOrignalCache(OrignalObjectName name)
    {
        if (gameObjectOrignal.ContainsKey(name))
        {
            // For a GameObject, .gameObject returns the object itself.
            GameObject.Destroy(gameObjectOrignal[name].gameObject);
            gameObjectOrignal.Remove(name);
        }
    }
}

/// <summary>
/// 游戏对象的配置信息类
/// </summary>
public class GameObjectConfig
{
    /// <summary>
    /// 游戏对象
    /// </summary>
    public GameObject obj;
    /// <summary>
    /// 是否被使用
    /// </summary>
    public bool isUsed;
    /// <summary>
    /// 资源名称
    /// </summary>
    public ResourceName resName;
    /// <summary>
    /// 缓存类型
    /// </summary>
    public GlobalCacheType cacheType;

    public GameObjectConfig(GameObject obj1, ResourceName resName1, bool isUsed1, GlobalCacheType cacheType1)
    {
        obj = obj1;
        resName = resName1;
        isUsed = isUsed1;
        cacheType = cacheType1;
    }
};
