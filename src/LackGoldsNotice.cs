/*
 * Schedules its GameObject for destruction one second after it starts updating, so the notice
 * shows only briefly.
 */
using UnityEngine;

public class LackGoldsNotice : MonoBehaviour
{
    private void Update()
    {
        Destroy(gameObject, 1);
    }
}
