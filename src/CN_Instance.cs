/*
 * Generic MonoBehaviour singleton base. The first T to Awake becomes Instance and, when
 * isDontDestroy is set, survives scene loads; any later instance destroys its own GameObject.
 */
using UnityEngine;

/// <summary>
/// 创建类模版
/// </summary>
/// <typeparam name="T"></typeparam>
public class CN_Instance<T> : MonoBehaviour where T : CN_Instance<T>
{
    private static T _Instance;

    //实例
    public static T Instance
    {
        get { return _Instance; }
    }

    [Header("控制控件是否永久不删除")]
    public bool isDontDestroy;

    void Awake()
    {
        //判断唯一性
        if (Instance == null)
        {
            _Instance = gameObject.GetComponent<T>();
            if (isDontDestroy)
            {
                DontDestroyOnLoad(gameObject);
            }

        }
        else
        {
            Destroy(gameObject);
        }
    }
}
