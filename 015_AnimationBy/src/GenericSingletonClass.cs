using UnityEngine;
using System;
using Object = System.Object;

/// <summary>
/// Makes the child class a singleton class. The object this script is attached to will not be distroyed
/// on reload and be accessible for the whole application.
/// </summary>
/// <typeparam name="T"></typeparam>
public class GenericSingletonClass<T> : MonoBehaviour where T : Component
{
    private static T instance;

    public static T Instance
    {
        get
        {
            return instance;
        }
    }

    public virtual void Awake()
    {
        // The first instance is kept; later ones destroy their GameObject.
        if (instance == null)
            instance = this as T;
        else
            Destroy(gameObject);
        // This call runs for destroyed duplicates too, not only for the kept instance.
        DontDestroyOnLoad(gameObject);
    }

}
