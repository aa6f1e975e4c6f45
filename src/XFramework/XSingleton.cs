/*
 * Lazy singleton for plain C# classes. On first access, Instance uses reflection to find a
 * non-public parameterless constructor, invokes it and caches the result. It throws if no such
 * constructor exists.
 */
using System;
using System.Reflection;
using UnityEngine;

namespace XFramework
{
    /// <summary>
    /// 普通c#类型泛型单例类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class XSingleton<T> where T : XSingleton<T>
    {
        public static bool isActive = false;
        protected static T instance;

        protected XSingleton()
        {
        }

        public virtual void Create()
        {

        }

        public static T Instance
        {
            get
            {

                if (instance == null)
                {
                    // isActive is set before construction, so it stays true even when the
                    // constructor lookup below throws.
                    isActive = true;

                    // With Instance|NonPublic, public constructors are not searched, so T must
                    // declare a private or protected parameterless constructor.
                    ConstructorInfo[] ctors = typeof(T).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic);
                    ConstructorInfo ctor = Array.Find(ctors, c => c.GetParameters().Length == 0);

                    if (ctor == null)
                    {
                        throw new Exception("Non-public ctor() not found!");
                    }

                    // The cached object is reused on every later access; nothing here replaces it.
                    instance = ctor.Invoke(null) as T;
                }

                return instance;
            }
        }
    }
}
