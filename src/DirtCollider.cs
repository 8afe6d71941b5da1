/*
 * Handles the dig side of a dirt pile. Each valid pick shrinks the pile by one MaxDirtCount step,
 * narrows its capsule collider, plays a sound and shows the truck. A pick is refused if the player
 * already carries dirt, the excavator is not in Pick mode, the pile is used up, the dirt manager
 * forbids digging, or this pile is not the current objective.
 */
using UnityEngine;

public class DirtCollider : MonoBehaviour
{
    public int sizeIndex;
    public DirtObject dirtObject;
    public Transform dirtTransform;
    public Transform indicatorTransform;
    public CapsuleCollider capsuleCollider;
    public float[] radius = new float[3];
    private Vector3 dirtSize;

    public Vector3 GetPosition
    {
        get { return transform.position; }
    }


    private void Start()
    {
        dirtSize = dirtTransform.localScale;
        capsuleCollider.radius = radius[0];
    }


    public void PickDirt()
    {
        if (PlayerManager.Instance.hasDirt)
        {
            return;
        }
        if(PlayerManager.Instance.excavatorController.excavator != Excavator.Pick)
        {
            return;
        }
        if (sizeIndex >= Constants.MaxDirtCount)
        {
            return;
        }
        if(!DirtManager.Instance.CanDig)
        {
            return;
        }
        if(!DirtManager.Instance.IsSameObject(dirtObject))
        {
            return;
        }

        // Consumes the Pick command, so one press takes at most one load.
        PlayerManager.Instance.excavatorController.excavator = Excavator.None;
 
        sizeIndex++;

        DecreaseSizeOfDirt(sizeIndex);

        AudioManager.Instance.PlayPickSand();

        DirtManager.Instance.ShowTruck();
    }

    public void DecreaseSizeOfDirt(int index)
    {
        if (index > Constants.MaxDirtCount)
        {
            return;
        }
        // The pile shrinks linearly: if MaxDirtCount were 5 and sizeIndex 2, it would tween to 3/5
        // of its starting scale.
        Vector3 newSize = (dirtSize / Constants.MaxDirtCount) * sizeIndex;
        // The radius array has only three entries, so later steps keep the last radius that was
        // set.
        if(index < 3)
        {
            capsuleCollider.radius = radius[index];
        }

        LeanTween.scale(dirtTransform.gameObject, (dirtSize - newSize), .1f);
    }
}
