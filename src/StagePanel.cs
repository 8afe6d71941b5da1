/*
 * Stage-select panel that shows an interstitial ad when it opens and then animates the stage
 * buttons in. It hides them, copies each one's size and target x from the matching rectTransform
 * entry, parks them at x 1000, and slides them in one at a time. MenuManager.isAnimating stays
 * true until the end, and only then are stages up to GetMaxStage made clickable.
 */
using MEC;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StagePanel : MonoBehaviour
{
    public Button[] buttons;
    /// <summary>
    /// Layout templates, indexed in step with buttons, so this array needs at least as many entries
    /// as buttons.
    /// </summary>
    public RectTransform[] rectTransform;

    float timer = 0.65f;

    public void Open()
    {
        gameObject.SetActive(true);
        AdManager.Instance.OnInterstitialShow();
        Timing.RunCoroutine(TransitionAsync());
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    IEnumerator<float> TransitionAsync()
    {
        if (GameManager.Instance.isTest) timer = 0.1f;

        MenuManager.Instance.isAnimating = true;

        List<float> targetX = new List<float>();

        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].gameObject.SetActive(false);
            yield return Timing.WaitForSeconds(0f);
        }

        yield return Timing.WaitForSeconds(0.5f);

        for (int i = 0; i < buttons.Length; i++)
        {
            RectTransform rt = (buttons[i].transform as RectTransform);
            rt.sizeDelta = rectTransform[i].sizeDelta;
            buttons[i].interactable = false;

            targetX.Add(rectTransform[i].anchoredPosition.x);

            rt.anchoredPosition = new Vector2(1000f, rt.anchoredPosition.y);
        }

        yield return Timing.WaitForSeconds(0.5f);

        for (int i = 0; i < buttons.Length; i++)
        {
            RectTransform rt = (buttons[i].transform as RectTransform);
            buttons[i].interactable = false;
            rt.gameObject.SetActive(true);
            rt.LeanMoveX(targetX[i], timer);

            // Each slide finishes before the next starts, so with five buttons and a timer of 0.65
            // this phase takes 3.25 seconds.
            yield return Timing.WaitForSeconds(timer);
        }

        yield return Timing.WaitForSeconds(timer + 1f);

        var maxStage = GameManager.Instance.GetMaxStage();

        for (int i = 0; i < buttons.Length; i++)
        {
            // For example, a maxStage of 2 enables buttons 0, 1 and 2 and disables the rest.
            buttons[i].interactable = i <= maxStage;
        }

        MenuManager.Instance.isAnimating = false;

        yield return 0;
    }

    public void OnBack()
    {
        MenuManager.Instance.BackAction();
    }

    public void OnStage(int level)
    {
        GameManager.Instance.SelectStage(level);
    }
}
