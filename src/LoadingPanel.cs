/*
 * Fills a progress image while a scene loads. Loading goes to scene 1 and then calls StartStage;
 * LoadingExit goes to scene 0 and then calls SkipMenu. Both tween the fill from 0.1 to 0.5, wait,
 * and start an async load with activation held back. At 0.9 progress they set the fill to 0.6,
 * tween it to full over loadingTime, and only then let the scene activate. The bar is timed rather
 * than driven by real load progress.
 */
using MEC;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingPanel : MonoBehaviour
{
    public static LoadingPanel Instance;
    public Image image;

    /// <summary>
    /// Total timed length in seconds. Test mode cuts it to 0.1 for the rest of this object's life.
    /// </summary>
    float loadingTime = 10f;

    private void Awake()
    {
        // Each scene's panel overwrites the static reference in its own Awake.
        Instance = this;
    }

    void Start()
    {
        gameObject.SetActive(false);
    }

    public void LoadingExit()
    {
        gameObject.SetActive(true);
        Timing.RunCoroutine(LoadExitAsync());
    }

    public void Loading()
    {
        gameObject.SetActive(true);
        Timing.RunCoroutine(LoadAsync());
    }


    IEnumerator<float> LoadAsync()
    {
        if(GameManager.Instance.isTest)
        {
            loadingTime = 0.1f;
        }
        image.fillAmount = 0;
        // One-second pause before the bar starts; the exit path has no such pause.
        yield return Timing.WaitForSeconds(1);
        bool isDone = false;
        // With loadingTime 10, the first tween and the wait after it take 5 s each, and the final
        // fill adds another 10 s.
        float half = loadingTime / 2;

        LeanTween.value(0.1f, 0.5f, half).setOnUpdate(f => {
            image.fillAmount = f;
        }).setOnComplete(() =>
        {
            isDone = true;
        });

        while (!isDone)
        {
            yield return 0f;
        }
        yield return Timing.WaitForSeconds(half);
        AsyncOperation operation = SceneManager.LoadSceneAsync(1);
        // Holding activation keeps the new scene from replacing this one before the bar finishes;
        // Unity then stops reporting progress at 0.9.
        operation.allowSceneActivation = false;

        while (!operation.isDone)
        {
            // Activation is set true at the end of this branch, so the branch runs only once.
            if (operation.progress >= 0.9f && !operation.allowSceneActivation)
            {
                image.fillAmount = 0.6f;

                LeanTween.value(image.fillAmount, 1, loadingTime).setOnUpdate(f => {
                    image.fillAmount = f;
                });

                yield return Timing.WaitForSeconds(loadingTime);
                operation.allowSceneActivation = true;
            }
            yield return 0f;
        }
        // Raised only after the load reports done, so the new scene's objects exist when start
        // fires.
        GameManager.Instance.StartStage();
    }


    IEnumerator<float> LoadExitAsync()
    {
        if (GameManager.Instance.isTest)
        {
            loadingTime = 0.1f;
        }
        image.fillAmount = 0;
        bool isDone = false;
        // Quarter rather than half: with loadingTime 10, the first tween and the wait after it
        // take 2.5 s each.
        float quarter = loadingTime / 4;

        LeanTween.value(0.1f, 0.5f, quarter).setOnUpdate(f => {
            image.fillAmount = f;
        }).setOnComplete(() =>
        {
            isDone = true;
        });

        while (!isDone)
        {
            yield return 0f;
        }
        yield return Timing.WaitForSeconds(quarter);
        AsyncOperation operation = SceneManager.LoadSceneAsync(0);
        operation.allowSceneActivation = false;

        while (!operation.isDone)
        {
            if (operation.progress >= 0.9f && !operation.allowSceneActivation)
            {
                image.fillAmount = 0.6f;

                LeanTween.value(image.fillAmount, 1, loadingTime).setOnUpdate(f => {
                    image.fillAmount = f;
                });

                yield return Timing.WaitForSeconds(loadingTime);
                operation.allowSceneActivation = true;
            }
            yield return 0f;
        }
        GameManager.Instance.SkipMenu();
    }
}
