/*
 * Shows itself on GameManager's pause event, hides on resume, and passes its buttons to
 * GameManager. Start subscribes and then hides the panel, so the panel must begin active for Start
 * to run. OnDestroy unsubscribes so that a destroyed panel is not called later.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour
{
    private void Start()
    {
        GameManager.Instance.pause += Open;
        GameManager.Instance.resume += Close;
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        GameManager.Instance.pause -= Open;
        GameManager.Instance.resume -= Close;
    }

    void Open()
    {
        gameObject.SetActive(true);
    }

    void Close()
    {
        gameObject.SetActive(false);
    }

    #region BUTTONS

    public void OnResume()
    {
        GameManager.Instance.Resume();
    }

    public void OnRetry()
    {
        GameManager.Instance.Restart();
    }

    public void OnExit()
    {
        GameManager.Instance.Exit();
    }

    #endregion
}
