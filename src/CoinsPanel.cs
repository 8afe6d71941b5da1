using TMPro;
using UnityEngine;

public class CoinsPanel : MonoBehaviour
{
    public TextMeshProUGUI coinText;


    private void Start()
    {
        PlayerManager.Instance.coinUpdated += CointUpdate;
        // Refreshes once now, since the event fires only on later changes.
        CointUpdate();
    }

    private void OnDestroy()
    {
        // PlayerManager may already be destroyed during teardown.
        if (PlayerManager.Instance != null)
        {
            PlayerManager.Instance.coinUpdated -= CointUpdate;
        }
    }

    void CointUpdate()
    {
        coinText.text = PlayerManager.Instance.CurrentMoney.ToString();

    }

}
