/*
 * Drives the eat UI for a Pig parent. Both widgets start hidden, appear during trigger contact
 * with the player once isDie is true, and vanish when the player walks out.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetPig : MonoBehaviour
{
    GameObject player;
    Image eatBt;
    Image eatBar;
    void Start()
    {
        eatBt = GameObject.Find("eatButton").GetComponent<Image>();
        eatBar = GameObject.FindGameObjectWithTag("eatprogress").GetComponent<Image>();

        eatBt.rectTransform.sizeDelta = Vector2.zero;
        eatBar.rectTransform.localScale = Vector3.zero;

    }
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            if (GetComponentInParent<Pig>().isDie)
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
            // The Vector3 zero converts implicitly to the Vector2 that sizeDelta expects, dropping
            // z.
            eatBt.rectTransform.sizeDelta =Vector3.zero;
            eatBar.rectTransform.localScale = Vector3.zero;
        }
    }
}
