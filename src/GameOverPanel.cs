/*
 * Starts hidden and opens on GameManager's gameOver event, requesting an interstitial ad as it
 * does. Its buttons retry the stage or exit to the menu.
 */
using UnityEngine;

public class GameOverPanel : MonoBehaviour
{


    private void Start()
    {
        GameManager.Instance.gameOver += Open;
        gameObject.SetActive(false);

    }

    private void OnDestroy()
    {
        GameManager.Instance.gameOver -= Open;
    }

    public void Open()
    {
        AdManager.Instance.OnInterstitialShow();
        gameObject.SetActive(true);
    }

    #region BUTTONS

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
