/*
 * Shows the eat button and its progress bar while the player stays in this trigger next to a dead
 * Bull, and hides them when the player leaves. OnTriggerStay re-checks the parent's isDie on every
 * physics step, so the UI appears as soon as the bull dies, even if the player entered earlier.
 */
using UnityEngine;
using UnityEngine.UI;

public class DectBull : MonoBehaviour
{
    GameObject player;
    Image eatBt;
    Image eatBar;
    void Start()
    {
        eatBt = GameObject.Find("eatButton").GetComponent<Image>();
        eatBar = GameObject.FindGameObjectWithTag("eatprogress").GetComponent<Image>();

        // The button is hidden by a zero size and the bar by a zero scale; the reveal later
        // restores both.
        eatBt.rectTransform.sizeDelta = Vector2.zero;
        eatBar.rectTransform.localScale = Vector3.zero;
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            if(GetComponentInParent<Bull>().isDie)
            {
                eatBt.rectTransform.sizeDelta = new Vector2(80, 80);
                eatBar.rectTransform.localScale = Vector3.one;
            }
        }
    
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            eatBt.rectTransform.sizeDelta = Vector3.zero;
            eatBar.rectTransform.localScale = Vector3.zero;
        }
    }
}
