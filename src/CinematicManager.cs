/*
 * Places a camera at a fixed offset from a target and, when played, shows it while the player's
 * movement is stopped. ShowCamera must come before Play, because it sets both the camera spot and
 * the type that GetDuration reads.
 */
using MEC;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene-local cinematic camera. While a cinematic plays the player cannot drive.
/// </summary>
public class CinematicManager : MonoBehaviour
{
    public static CinematicManager Instance;

    public Camera cinematicCamera;
    public Vector3 offset = new Vector3(0, 4, -8);
    public float startDuration = 3f;
    public float finishDuration = 7f;

    CinematicType cinematicType;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowCamera(CinematicType type, Transform target)
    {
        cinematicType = type;
        cinematicCamera.transform.position = target.position + offset;
        cinematicCamera.transform.LookAt(target.position);
    }

    public void Play()
    {
        Timing.RunCoroutine(PlayAsync());
    }

    IEnumerator<float> PlayAsync()
    {
        cinematicCamera.gameObject.SetActive(true);
        PlayerManager.Instance.StopMovement();
        // A Finish cinematic waits 7 s and any other type 3 s.
        yield return Timing.WaitForSeconds(GetDuration());
        cinematicCamera.gameObject.SetActive(false);
        PlayerManager.Instance.ResumeMovement();
    }

    public float GetDuration()
    {
        return cinematicType == CinematicType.Finish ? finishDuration : startDuration;
    }
}
