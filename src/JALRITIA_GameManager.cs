/*
 * Persistent singleton: the first instance becomes Instance and survives scene loads, while later
 * duplicates are left alive.
 */
using UnityEngine;

public class JALRITIA_GameManager : MonoBehaviour
{
    public static JALRITIA_GameManager Instance;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);

        }
    }
}
