/*
 * Keeps one list of instances per Resources path. Spawn reactivates the first inactive instance,
 * or else loads the prefab and adds a new instance to the list. UnSpawn only deactivates an
 * instance so it can be reused.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 对象池: 按 文件夹+名字 复用预制体的副本
/// </summary>
public class PoolTool : ClassInstanceBase<PoolTool>
{
    Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// 取出一个激活的副本,没有该预制体时返回null
    /// </summary>
    public GameObject Spawn(string folder, string name)
    {
        string path = folder + name;
        List<GameObject> pool;
        if (!pools.TryGetValue(path, out pool))
        {
            pool = new List<GameObject>();
            pools[path] = pool;
        }
        //切换场景时副本会被销毁
        pool.RemoveAll(obj => obj == null);
        foreach (GameObject obj in pool)
        {
            if (!obj.activeSelf)
            {
                obj.SetActive(true);
                return obj;
            }
        }
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            // The empty list stays registered under this path, so a missing prefab is loaded again
            // on every call.
            return null;
        }
        GameObject newObj = Object.Instantiate(prefab);
        pool.Add(newObj);
        return newObj;
    }

    /// <summary>
    /// 回收: 隐藏留待复用
    /// </summary>
    public void UnSpawn(GameObject obj)
    {
        obj.SetActive(false);
    }
}
