/*
 * Generic MonoBehaviour singleton. Instance caches the first component of type T found in the
 * scene. If none exists, it adds one to a GameObject named after the type, reusing an existing
 * object of that name. Awake destroys the whole GameObject of any instance that finds others of
 * its type, and OnDestroy clears the cache so the next access searches again. isActive is set when
 * an Awake survives that check; nothing here resets it.
 */
using UnityEngine;

namespace XFramework
{
    /// <summary>
    /// mono模式单例基类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class XMonoSingleton<T> : MonoBehaviour where T : XMonoSingleton<T>
    {
        protected static T instance = null;
        /// <summary>
        /// 是否激活
        /// </summary>
        public static bool isActive = false;

        protected XMonoSingleton()
        {

        }

        void Awake()
        {
            // The count includes this object, so a value above 1 means another T exists. Destroy
            // removes the whole GameObject, including any other components on it.
            if (FindObjectsOfType<T>().Length > 1)
            {
                Destroy(gameObject);
                return;
            }
            isActive = true;
        }

        public void Create()
        {
                
        }
        public static T Instance
        {
            get
            {

                if (instance == null)
                {
                    instance = (T)FindObjectOfType(typeof(T));
                    // When several instances exist, the first one found is cached and returned as
                    // it is.
                    if (FindObjectsOfType<T>().Length > 1) // 2个及以上实例
                    {
                        return instance;
                    }

                    if (instance == null)
                    {
                        string instanceName = typeof(T).Name;
                        // A GameObject that already has the type's name is reused, so the
                        // component is added to it instead of to a new object.
                        GameObject instanceGo = GameObject.Find(instanceName);

                        if (instanceGo == null)
                            instanceGo = new GameObject(instanceName);

                        instance = instanceGo.AddComponent<T>();
                    }
                }

                return instance;
            }
        }

        protected virtual void OnDestroy()
        {
            // Any destroyed instance, including a surplus one removed in Awake, clears the cache;
            // the next Instance access then searches the scene again.
            instance = null;
        }
    }
}
