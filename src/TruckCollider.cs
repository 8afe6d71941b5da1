/*
 * Handles the truck bed. Each valid release adds one load, grows the bed's dirt toward full scale,
 * plays a sound and notifies the dirt manager. A drop needs the player to carry dirt, the
 * excavator to be in Release mode, the bed not yet full, and this truck's pile to be the current
 * objective.
 */
using UnityEngine;

public class TruckCollider : MonoBehaviour
{
    public int sizeIndex;
    public DirtObject dirtObject;
    public Transform dirtTransform;
    public Transform indicatorTransform;

    public Vector3 GetPosition
    {
        get { return transform.position; }
    }


    public void DropDirt()
    {
        if (!PlayerManager.Instance.hasDirt)
        {
            return;
        }
        if (PlayerManager.Instance.excavatorController.excavator != Excavator.Release)
        {
            return;
        }
        if (sizeIndex >= Constants.MaxDirtCount)
        {
            return;
        }
        if (!DirtManager.Instance.IsSameObject(dirtObject))
        {
            return;
        }

        // Consumes the Release command, so one press drops at most one load.
        PlayerManager.Instance.excavatorController.excavator = Excavator.None;
        sizeIndex++;
        
        IncreaseScaleOfDirt(sizeIndex);
        AudioManager.Instance.PlayDropSand();
    }
    

    public void IncreaseScaleOfDirt(int index)
    {
        // The scale is index/MaxDirtCount of one: if MaxDirtCount were 4, the second load would
        // scale the dirt to 0.5.
        LeanTween.scale(dirtTransform.gameObject, (Vector3.one / ((float)Constants.MaxDirtCount / index)), .1f);

        DirtManager.Instance.IncreaseDirt();
    }
}
