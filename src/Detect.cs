/*
 * Eat-prompt detector for an AnimalHP parent. It hides the shared button and bar at start, shows
 * them while the player remains in the trigger after the animal dies, and hides them again on
 * exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Detect : MonoBehaviour
{
    GameObject player;
    Image eatBt;
    Image eatBar;
    void Start()
    {
        eatBt = GameObject.Find("eatButton").GetComponent<Image>();
        eatBt.rectTransform.sizeDelta = Vector2.zero;
        eatBar = GameObject.FindGameObjectWithTag("eatprogress").GetComponent<Image>();
        eatBar.rectTransform.localScale = Vector3.zero;

    }
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player")
        {
            // OnTriggerStay fires repeatedly during contact, so this condition is polled rather
            // than checked once on entry.
            if (GetComponentInParent<AnimalHP>().isDie)
            {
                eatBar.rectTransform.localScale = Vector3.one;
                eatBt.rectTransform.sizeDelta = new Vector2(80, 80);
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            eatBt.rectTransform.sizeDelta = Vector2.zero;
            eatBar.rectTransform.localScale = Vector3.zero;
        }
    }
}
