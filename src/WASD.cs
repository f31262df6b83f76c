/*
 * Moves the object in its own local space from keyboard input at speed units per second. D/A move
 * along x, Q/E along y and W/S along z. Opposite keys held together cancel out.
 */
using UnityEngine;

public class WASD : MonoBehaviour
{
    public float speed =5; 

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.D))
        {
            // Scaling by Time.deltaTime makes the distance travelled per second independent of
            // frame rate.
            this.transform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));

        }
        if (Input.GetKey(KeyCode.A))
        {
            this.transform.Translate(new Vector3(-speed * Time.deltaTime, 0, 0));

        }
        if (Input.GetKey(KeyCode.E))
        {
            // E moves down and Q moves up along the local y axis.
            this.transform.Translate(new Vector3(0, -speed * Time.deltaTime, 0));

        }
        if (Input.GetKey(KeyCode.Q))
        {
            this.transform.Translate(new Vector3(0, speed * Time.deltaTime, 0));

        }
        if (Input.GetKey(KeyCode.S))
        {
            this.transform.Translate(new Vector3(0, 0, -speed * Time.deltaTime));

        }
        if (Input.GetKey(KeyCode.W))
        {
            this.transform.Translate(new Vector3(0, 0, speed * Time.deltaTime));

        }
    }
}
