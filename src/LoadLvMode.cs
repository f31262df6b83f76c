/*
 * Shows a smoothed progress bar while the "LevelMode" scene loads in the background, and switches
 * to it when the bar reaches 100%. Start begins loading only if the active scene is "LoadLvMode";
 * otherwise asOp stays null and Update does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadLvMode : MonoBehaviour {
    Slider progressBar;
    Text progressAmount;
    AsyncOperation asOp;
    float targetValue;
    float loadSpeed = 1; // 指定加载速度（调整该参数改变加载速度）
    void Start () {
        progressBar = GameObject.Find("rogressbar").GetComponent<Slider>();
        progressAmount = GameObject.Find("progresstext").GetComponent<Text>();
        progressBar.value = 0;
        if (SceneManager.GetActiveScene().name == "LoadLvMode")
        {
            // StartCoroutine runs AsyncLoad up to its first yield at once, so asOp is set before
            // the first Update.
            StartCoroutine(AsyncLoad());
        }
    }
    
    IEnumerator AsyncLoad()
    {
        asOp = SceneManager.LoadSceneAsync("LevelMode");
        asOp.allowSceneActivation = false;  // 加载(激活)场景之前，其资源已全部加载
        yield return asOp;
    }

    void Update()
    {
        if (asOp != null)
        {
            // 注意：在100%未加载完之前，asOp.progress的值是小于0.9的。加载完之后，这个值还是0.9
            targetValue = asOp.progress;

            // targetValue 最大可以达到 1，就好比进度条已经达到 100%
            if (asOp.progress >= 0.9f)
            {
                targetValue = 1.0f;
            }

            // 用现值逼近指定值，Lerp速度取决于慢的那一方
            if (targetValue != progressBar.value)
            {
                // 平滑过渡，非线性插值，调用Lerp时，当前值和指定值之间有一个摩擦系数
                progressBar.value = Mathf.Lerp(progressBar.value, targetValue, Time.deltaTime * loadSpeed);

                // 当与指定值小于某个值时，将指定值直接赋给当前值，消除慢的那一方给快的那一方带来的拖累
                if (Mathf.Abs(progressBar.value - targetValue) < 0.01f)
                {
                    // Each frame moves the bar by deltaTime * loadSpeed of the remaining gap,
                    // about 0.017 at 60 fps, so it eases in; this snap lets it land exactly on the
                    // target.
                    progressBar.value = targetValue;
                }
            }

            // ((int)(progress.value * 100))，取到百分比
            progressAmount.text = ((int)(progressBar.value * 100)).ToString() + "%";

            // 当整数部分达到100，说明进度条已经走完
            if ((int)(progressBar.value * 100) == 100)
            {
                // Truncation shows 0.995 as 99, so activation waits for the snap to exactly 1.0.
                asOp.allowSceneActivation = true;  // 允许场景激活
            }
        }
    }
}
