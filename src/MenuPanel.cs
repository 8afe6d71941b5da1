/*
 * Slides the panel's buttons in from off-screen one at a time, keeping them non-interactable until
 * the animation finishes. MenuManager's isAnimating flag stays true for that span. Start hands
 * control to car selection and hides the panel.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using MEC;

using static GameManager;
public class MenuPanel : MonoBehaviour
{
    public RectTransform[] buttonsTransform;
    
    private float timer = 3f;
    private Vector2 defPosition = Vector2.zero;
    public void Open()
    {
        gameObject.SetActive(true);

        // Zero marks "not yet captured", so the target is read from the first button only on the
        // first open.
        if (defPosition == Vector2.zero)
            defPosition = buttonsTransform[0].anchoredPosition;

        MenuManager.Instance.isAnimating = true;

        Timing.RunCoroutine(TransitionAsync());
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

    IEnumerator<float> TransitionAsync()
    {
        // In test mode each slide takes one second instead of three.
        if (GameManager.Instance.isTest)
            timer = 1;

        foreach (RectTransform rect in buttonsTransform)
        {
            rect.anchoredPosition = new Vector2(-1000, rect.anchoredPosition.y);

            rect.gameObject.GetComponent<Button>().interactable = false;
        }

        foreach (RectTransform rect in buttonsTransform)
        {
            // Each button starts half a second after the previous one, so three buttons start at
            // 0.5, 1.0 and 1.5 seconds.
            yield return Timing.WaitForSeconds(.5f);
            LeanTween.move(rect, defPosition, timer).setEaseOutBack();
        }

        // Waits the slide length plus one second after the last button starts. With a timer of 3,
        // that is 4 seconds.
        yield return Timing.WaitForSeconds(timer + 1);

        foreach (RectTransform rect in buttonsTransform)
        {
            rect.gameObject.GetComponent<Button>().interactable = true;
        }
        MenuManager.Instance.isAnimating = false;
    }

    public void OnStart()
    {
        MenuManager.Instance.CarSelect();
        Close();
    }

    public void OnQuit()
    {
        GameManager.Instance.Exit();
    }
}
