/*
 * Turns a floating label to match the main camera's rotation each frame, eases it upward, and
 * removes it after two seconds.
 */
using UnityEngine;

public class Billboad : MonoBehaviour
{      
        private void Update()
        {
        // 让广告板朝向摄像机
        transform.rotation = Camera.main.transform.rotation;
        if (this.gameObject)
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, transform.position.y + 1, transform.position.z), 2f * Time.deltaTime);
        }
        Destroy(this.gameObject, 2);
    }
        
        
}
