/*
 * Turns the arm each frame at a set rate while one of the four direction states is held; the Pick,
 * Release and None states do not turn it. Entering or leaving a pile or truck trigger raises
 * DirtManager's events, and each frame of contact asks the pile for dirt and the truck to take it.
 */
using UnityEngine;

/// <summary>
/// Excavator arm on the vehicle. It turns the arm while a direction command is held, and digs from a
/// pile or drops into a truck while its bucket stays in their trigger.
/// </summary>
public class ExcavatorController : MonoBehaviour
{
    public Excavator excavator;
    public Transform arm;
    public GameObject bucketDirt;
    public float speed = 45f;

    private void Update()
    {
        // At 45 degrees per second and 50 frames per second, the arm turns 0.9 degrees each frame.
        float step = speed * Time.deltaTime;
        switch (excavator)
        {
            case Excavator.Left:
                arm.localEulerAngles += new Vector3(0, -step, 0);
                break;
            case Excavator.Right:
                arm.localEulerAngles += new Vector3(0, step, 0);
                break;
            case Excavator.Up:
                arm.localEulerAngles += new Vector3(-step, 0, 0);
                break;
            case Excavator.Down:
                arm.localEulerAngles += new Vector3(step, 0, 0);
                break;
        }
    }

    public void ExcavatorStop()
    {
        excavator = Excavator.None;
    }

    public void Pick()
    {
        excavator = Excavator.Pick;
    }

    public void Release()
    {
        excavator = Excavator.Release;
    }

    public void ShowDirt()
    {
        bucketDirt.SetActive(true);
    }

    public void HideDirt()
    {
        bucketDirt.SetActive(false);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.GetComponent<DirtCollider>() || other.GetComponent<TruckCollider>())
        {
            DirtManager.Instance.excavatorEnter?.Invoke();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.GetComponent<DirtCollider>() || other.GetComponent<TruckCollider>())
        {
            DirtManager.Instance.excavatorExit?.Invoke();
        }
    }

    private void OnTriggerStay(Collider other)
    {
        other.GetComponent<DirtCollider>()?.PickDirt();
        other.GetComponent<TruckCollider>()?.DropDirt();
    }
}
