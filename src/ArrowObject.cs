/*
 * Points an arrow from the player's car toward the current dirt target every frame. The arrow is
 * hidden once the dirt work is complete, or while the car is within 3 units of the target. Open
 * and Close toggle this object and the arrow together. SetPosition instead places the arrow above
 * a fixed point and starts a bobbing coroutine, which runs until this object leaves the hierarchy.
 */
using MEC;
using System.Collections.Generic;
using UnityEngine;

public class ArrowObject : MonoBehaviour
{
    public Transform arrowTransform;
    public Vector3 offSet = new Vector3(0, 0.2f, 0);
    public bool isFollowPlayer = true;

    public bool IsActive
    {
        get { return gameObject.activeInHierarchy; }
    }

    private void Update()
    {
        if (DirtManager.Instance.IsComplete)
        {
            arrowTransform.gameObject.SetActive(false);
            return;
        }   
        // No car has been found for the stage yet, so there is nothing to follow.
        if(!PlayerManager.Instance.m_Car)
        {
            return;
        }
        if (isFollowPlayer)
        {
            // The arrow only shows beyond 3 units, so it vanishes once the car reaches the dirt.
            arrowTransform.gameObject.SetActive(Vector3.Distance(DirtManager.Instance.DirtPosition, PlayerManager.Instance.CurrentPosition) > 3f);
            arrowTransform.position = PlayerManager.Instance.CurrentPosition + offSet;
            arrowTransform.LookAt(DirtManager.Instance.DirtPosition);
            // Only the yaw is kept, so the arrow stays level instead of tilting down toward the
            // target.
            arrowTransform.eulerAngles = new Vector3(0, arrowTransform.eulerAngles.y, 0);

        }
    }

    public void Open()
    {
        gameObject.SetActive(true);
        arrowTransform.gameObject.SetActive(true);

    }

    public void Close()
    {
        gameObject.SetActive(false);
        arrowTransform.gameObject.SetActive(false);
    }


    public void SetPosition(Vector3 pos)
    {
        arrowTransform.position = pos + offSet;
        arrowTransform.LookAt(pos);
        Timing.RunCoroutine(AnimateAsync());
    }
    /// <summary>
    /// Bobs the arrow around the local position it had when the coroutine started. An amplitude of
    /// 0.35 at 10 radians a second gives a period of about 0.63 s. The loop ends once this object
    /// is inactive, for example after Close.
    /// </summary>
    IEnumerator<float> AnimateAsync()
    {
        float delta = 0.35f;
        float speed = 10;
        Vector3 startPos = arrowTransform.localPosition;
        while (gameObject.activeInHierarchy)
        {
            Vector3 pos = startPos;
            pos.y += delta * Mathf.Sin(Time.time * speed);
            arrowTransform.localPosition = pos;
            yield return 0f;
        }
    }
}
