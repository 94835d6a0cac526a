/*
 * A generic MonoBehaviour singleton. Instance returns the stored component, or creates a new
 * GameObject that carries one. Awake stores whichever instance woke last.
 */
using UnityEngine;

namespace UnityTools.Base
{
    /// <summary>
    /// Mono单例基类: 没有活着的实例时新建物体 类型名+"(Instance)" 并挂上自己
    /// </summary>
    public class UnityInstanceBase<T> : MonoBehaviour where T : UnityInstanceBase<T>
    {
        static T instance;

        public static T Instance
        {
            get
            {
                // 已销毁的实例与null相等,此时重新创建
                if (instance == null)
                {
                    // AddComponent runs Awake at once, and Awake stores this same component.
                    instance = new GameObject(typeof(T) + "(Instance)").AddComponent<T>();
                }
                return instance;
            }
        }

        protected virtual void Awake()
        {
            instance = this as T;
        }
    }
}
