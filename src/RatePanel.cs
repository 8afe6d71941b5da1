/*
 * Rating prompt that opens on GameManager's complete event unless the player has already rated.
 * Rating and closing both mark the player as rated, call Complete and hide the panel.
 */
using UnityEngine;

public class RatePanel : MonoBehaviour
{
    void Start()
    {
        GameManager.Instance.complete += Open;
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        GameManager.Instance.complete -= Open;
    }

    void Open()
    {
        if (GameManager.Instance.hasAlreadyRate) return;

        gameObject.SetActive(true);
    }

    public void OnRate()
    {
        Application.OpenURL("http://play.google.com/store/apps/details?id=" + Application.identifier);
        // This is set before Complete runs, so any later call to Open returns early.
        GameManager.Instance.hasAlreadyRate = true;
        GameManager.Instance.Complete();
        gameObject.SetActive(false);
    }

    public void OnClose()
    {
        GameManager.Instance.hasAlreadyRate = true;
        GameManager.Instance.Complete();
        gameObject.SetActive(false);
    }
}
