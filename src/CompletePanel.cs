/*
 * Starts hidden and appears when GameManager raises complete, but only if hasAlreadyRate is set.
 * Its buttons either advance to the next stage or reload the current one.
 */
using UnityEngine;

public class CompletePanel : MonoBehaviour
{

    private void Start()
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
        if (!GameManager.Instance.hasAlreadyRate)
        {
            return;
        }
        gameObject.SetActive(true);
    }

    #region BUTTONS

    public void OnNext()
    {
        GameManager.Instance.Next();
    }

    public void OnRetry()
    {
        GameManager.Instance.Restart();
    }

    #endregion
}
