/*
 * Links a dirt pile to its truck and plays the completion sequence. It turns off the blocking
 * collider, drives the truck 15 units along its negative right axis over 6 s, and plays the
 * cinematic. Just before the cinematic ends it hides the pile, then sets the next objective and
 * pays a random reward.
 */
using MEC;
using System.Collections.Generic;
using UnityEngine;

public class DirtObject : MonoBehaviour
{
    [Range(10,100)]
    public int minMoney = 20;
    [Range(10,100)]
    public int maxMoney = 40;

    public TruckCollider truckCollider;
    public DirtCollider dirtCollider;
    public GameObject blockCollider;

    int GetMoney()
    {
        // Integer Random.Range excludes its upper bound, so the +1 makes maxMoney reachable; the
        // defaults give 20 to 40 inclusive.
        return Random.Range(minMoney, maxMoney +1);
    }

    public void Complete()
    {
        Timing.RunCoroutine(CinematicAsync());
    }

    public IEnumerator<float> CinematicAsync()
    {
        blockCollider?.SetActive(false);
        yield return Timing.WaitForSeconds(1f);
        LeanTween.move(truckCollider.gameObject, truckCollider.transform.position + -truckCollider.transform.right * 15, 6);
        CinematicManager.Instance.Play();
        
        yield return Timing.WaitForSeconds(CinematicManager.Instance.GetDuration() - 0.1f);
        gameObject.SetActive(false);
        yield return Timing.WaitForSeconds(0.1f);
        
        DirtManager.Instance.SetNewObjective();
        PlayerManager.Instance.AddMoney(GetMoney(), true);
    }
}
