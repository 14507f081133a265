/*
 * Gives each subclass a static instance found lazily with FindObjectOfType, cached, and looked up
 * again once that object is destroyed.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance_;


    /// <summary>
    /// Access singleton instance through this propriety.
    /// </summary>
    public static T instance
    {
        get
        {
            if (instance_ == null)
            {
                instance_ = (T)FindObjectOfType(typeof(T));
            }
            
            return instance_;
        }
    }
}
