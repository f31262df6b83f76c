using UnityEngine;
using UnityEngine.UI;
public class FontsAlpha : MonoBehaviour
{
    // Start is called before the first frame update
    Text t;
    void Start()
    {
        t = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // The alpha goes from 0 to 1 and back again over each 2-second cycle.
        var alpha = Mathf.PingPong(Time.time, 1);
        t.color = new Color(t.color.r, t.color.g, t.color.b, alpha);
    }
}
