/*
 * Keeps a coin label in step with the player's balance. The label is filled once on Start and
 * again each time PlayerManager raises coinUpdated.
 */
using TMPro;
using UnityEngine;

public class CoinsPanel : MonoBehaviour
{
    public TextMeshProUGUI coinText;


    private void Start()
    {
        PlayerManager.Instance.coinUpdated += CoinUpdate;
        CoinUpdate();
    }

    private void OnDestroy()
    {
        // Skips unsubscribing if the player manager no longer exists when this panel is destroyed.
        if (PlayerManager.Instance != null)
        {
            PlayerManager.Instance.coinUpdated -= CoinUpdate;
        }
    }

    void CoinUpdate()
    {
        coinText.text = PlayerManager.Instance.CurrentMoney.ToString();

    }

}
