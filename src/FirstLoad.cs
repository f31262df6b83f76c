/*
 * Splash loader. In the scene named FirstLoad, it waits 2 seconds, then loads Menu asynchronously
 * with activation held back, and Update eases a slider and a percentage text toward the load
 * progress. Start also runs AndroidTool and CN_Manager setup in whichever scene hosts it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class FirstLoad : MonoBehaviour
{
    public Slider progressBar;
    public Text progressAmount;
    private AsyncOperation asOp;
    private float loadSpeed = 1f;
    private float targetValue;

    // Start is called before the first frame update
    void Start()
    {
        progressBar.value = 0;
        if (SceneManager.GetActiveScene().name == "FirstLoad")
        {
            StartCoroutine(WaitSplash());
        }
        AndroidTool.single.IniVersion();
        CN_Manager.InitManager();
    }

    IEnumerator AsyncLoad()
    {
        asOp = SceneManager.LoadSceneAsync("Menu");
        asOp.allowSceneActivation = false;
        yield return asOp;
    }

    private void Update()
    {
        if (asOp != null)
        {
            targetValue = asOp.progress;
            // Unity's progress stops at 0.9 while allowSceneActivation is false, so reaching 0.9
            // counts as finished and lets the bar head for 1.
            if (asOp.progress >= 0.9f)
            {
                targetValue = 1;
            }

            if (targetValue != progressBar.value)
            {
                // Lerping by deltaTime closes the gap a fraction at a time and never quite
                // arrives. The 0.01 snap makes the bar land exactly on the target.
                progressBar.value = Mathf.Lerp(progressBar.value, targetValue, Time.deltaTime * loadSpeed);

                if (Mathf.Abs(progressBar.value - targetValue) < 0.01f)
                {
                    progressBar.value = targetValue;
                }
            }

            progressAmount.text = ((int)(progressBar.value * 100)).ToString() + "%";

            // Truncation means 0.995 still reads 99, so activation waits for the snap to exactly
            // 1.
            if ((int)(progressBar.value * 100) == 100)
            {

                asOp.allowSceneActivation = true;
            }
        }
    }

    IEnumerator WaitSplash()
    {
        yield return new WaitForSeconds(2f);
        StartCoroutine(AsyncLoad());
    }
}
