using UnityEngine;

public class CarObject : MonoBehaviour
{
    public float speed = 1.2f;


    private void Update()
    {
        // Spins the model about Y by speed degrees a second.
        transform.eulerAngles = new Vector3(0, (transform.eulerAngles.y + Time.deltaTime * speed), 0);
    }
}
