/*
 * Toggles a group of task panels with one button. Each click calls Ad3Func, then alternates
 * between hiding every Transform in taskTrans (scale zero, button turned 180° about z) and showing
 * them again (scale one, rotation reset). Awake starts in the Showing state and registers the
 * listener.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskAdBtn : MonoBehaviour
{
    public Transform[] taskTrans;
    TaskEnum taskEnum;
    Button btn;
    Vector3 showEuler = new Vector3(0, 0, 180);

    void Awake()
    {
        taskEnum = TaskEnum.Showing;
        btn = transform.GetComponent<Button>();
        btn.onClick.AddListener(BtnCallBack);
    }


    private void BtnCallBack()
    {
        AndroidTool.single.Ad3Func();

        // None is never assigned in this class, so clicks only alternate between Showing and
        // Dying.
        switch (taskEnum)
        {
            case TaskEnum.None:
                break;
            case TaskEnum.Showing:
                foreach (Transform ts in taskTrans)
                {
                    ts.localScale = Vector3.zero;
                }
                taskEnum = TaskEnum.Dying;
                transform.eulerAngles = showEuler;
                break;
            case TaskEnum.Dying:
                foreach (Transform ts in taskTrans)
                {
                    ts.localScale = Vector3.one;
                }
                taskEnum = TaskEnum.Showing;
                transform.eulerAngles = Vector3.zero;
                break;
        }
    }

}
