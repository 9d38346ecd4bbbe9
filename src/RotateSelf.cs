using UnityEngine;

public class RotateSelf : MonoBehaviour
{
    public float speed=2f;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    private void FixedUpdate()
    {
        // Runs in FixedUpdate, so the speed is in degrees per physics step, not per second.
        transform.Rotate(Vector3.forward * speed);
    }


}
