/*
 * Each frame, shows the hunger and thirst notices while their bar's fill is at or below 0.3 and
 * hides them otherwise; Start hides both first.
 */
using UnityEngine;
using UnityEngine.UI;

public class HugThirsNotice : MonoBehaviour {
    public Image hugBar, thrBar;
    public GameObject hugNotice,thrstyNotice;
	void Start () {
        hugNotice.SetActive(false);
        thrstyNotice.SetActive(false);
    }
	
	
	void Update () {
		if (hugBar.fillAmount <= 0.3f)
        {
            hugNotice.SetActive(true);
        }
        else{
            hugNotice.SetActive(false);
        }
        if (thrBar.fillAmount <= 0.3f)
        {
            thrstyNotice.SetActive(true);
        }
        else
        {
            thrstyNotice.SetActive(false);
        }
    }
}
