using UnityEngine;

/// <summary>
/// Scene-local sound effects: one-shot dig and drop sounds, and the looping arm motor.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioSource effectSource;
    public AudioSource moveSource;
    public AudioClip pickSandClip;
    public AudioClip dropSandClip;

    private void Awake()
    {
        Instance = this;
    }

    public void PlayPickSand()
    {
        effectSource.PlayOneShot(pickSandClip);
    }

    public void PlayDropSand()
    {
        effectSource.PlayOneShot(dropSandClip);
    }

    public void PlayMove()
    {
        moveSource.loop = true;
        moveSource.Play();
    }

    public void StopMove()
    {
        moveSource.Stop();
    }
}
