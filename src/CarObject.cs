using UnityEngine;

public class CarObject : MonoBehaviour
{
    public float speed = 1.2f;


    private void Update()
    {
        // Spins the model about Y by speed × fixedDeltaTime degrees each frame.
        transform.eulerAngles = new Vector3(0, (transform.eulerAngles.y + Time.fixedDeltaTime * speed), 0);
    }
}
