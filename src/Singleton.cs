using UnityEngine;

/// <summary>
/// One live object of T per scene. Instance finds it on first use, so it also works for a type that
/// hides Awake; after a scene load the old object is gone and the new scene's one is found.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }
            return instance;
        }
    }

    public virtual void Awake()
    {
        instance = this as T;
    }
}
