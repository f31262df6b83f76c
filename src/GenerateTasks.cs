/*
 * Whenever sonPos has no children, a random task prefab is loaded from Resources each frame and
 * instantiated at sonPos as its child.
 */
using UnityEngine;
using UnityEngine.UI;

public class GenerateTasks : MonoBehaviour
{
    public GameObject  sonPos;
    GameObject taskR;
    // Use this for initialization
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (sonPos.transform.childCount <= 0)
        {
            SpawnTask();
        }
    }
    public void SpawnTask()
    {
        // The integer overload excludes 8, so this loads task1 to task7.
        int a = Random.Range(1, 8);
        taskR = Resources.Load("task" + a) as GameObject;
        Instantiate(taskR, sonPos.transform.position, Quaternion.identity, sonPos.transform);

    }
}
