/*
 * Spins a loading image for publisherTime seconds, then hides this panel and starts the menu
 * through MenuManager.OnStartMenu. When the game is paused, Start hides the panel and skips the
 * whole sequence. Test mode cuts the wait to one second.
 */
using MEC;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PublisherPanel : MonoBehaviour
{
    public float publisherTime = 10;
    public Image loadingImage;
    public GameObject publisherObject;
    
    void Start() 
    {
        if (GameManager.Instance.isPause)
        {
            Close();
            return;
        }

        Timing.RunCoroutine(RotateAsync());
    }

    void Close()
    {
        gameObject.SetActive(false);
    }

    IEnumerator<float> RotateAsync()
    {
        if (GameManager.Instance.isTest) publisherTime = 1f;

        while (publisherTime > 0)
        {
            // The image turns by a fixed 5 degrees each frame, whatever the frame time, while the
            // countdown below subtracts the real deltaTime.
            loadingImage.rectTransform.eulerAngles = new Vector3(0, 0, loadingImage.rectTransform.eulerAngles.z - 5);
            publisherTime -= Time.deltaTime;

            yield return 0;
        }

        Timing.RunCoroutine(SplashScreenAsync());
    }

    IEnumerator<float> SplashScreenAsync()
    {
        yield return 0;

        gameObject.SetActive(false);

        MenuManager.Instance.OnStartMenu();
    }
}
