using UnityEngine;

public class HitMove : MonoBehaviour
{
    public Transform hitvaluePos;
    public GameObject hitPref;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // hitvaluePos is overwritten every frame, so any value set in the inspector is replaced by
        // this object's own transform.
        hitvaluePos = transform;
    }
    public void HitM()
    {
        // The spawned prefab is parented under hitvaluePos.
        Instantiate(hitPref, hitvaluePos.transform);
    }
}
