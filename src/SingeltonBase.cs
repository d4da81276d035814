using UnityEngine;

/// <summary>A behaviour of which the scene holds one: Instance finds it, or makes it.</summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour, new()
{
    public static T Instance
    {
        get
        {
            T found = FindObjectOfType<T>();
            return found != null ? found : new GameObject(typeof(T).Name).AddComponent<T>();
        }
    }
}
