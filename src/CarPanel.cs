/*
 * Drives the car-selection screen. Open shows the coin balance, starts the showroom in the car
 * manager, and slides the previous, next and okay buttons in while the menu ignores back presses.
 * Browsing shows a buy button with the price whenever NextCar or PreviousCar returns false, and
 * hides it when they return true. Buying either refreshes the coin text or shows a no-money popup.
 * Accept only moves on to stage selection when no buy button is showing. The panel also listens to
 * the car manager's buyCar event, so any purchase hides the buy button and the popup.
 */
using MEC;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CarPanel : MonoBehaviour
{
    public GameObject buyButton;
    public GameObject popupNoMoney;

    public TextMeshProUGUI  priceText;
    public TextMeshProUGUI coinText;
    /// <summary>
    /// Length of the button slide-in in seconds. Test mode sets it to 1, and it stays at 1 from
    /// then on.
    /// </summary>
    float timer = 2.3f;

    public RectTransform prevRect;
    public RectTransform nextRect;
    public RectTransform okayRect;

    private void Start()
    {
        CarManager.Instance.buyCar += CloseBuy;
    }

    private void OnDestroy()
    {
        CarManager.Instance.buyCar -= CloseBuy;
    }
    public void OnBack()
    {
        MenuManager.Instance.BackAction();
    }

    public void OpenBuy()
    {
        buyButton.SetActive(true);
        priceText.text = CarManager.Instance.GetPrice().ToString();
    }

    public void CloseBuy()
    {
        buyButton.SetActive(false);
        ClosePopup();
    }

    public void Open()
    {
        gameObject.SetActive(true);
        coinText.text = PlayerManager.Instance.CurrentMoney.ToString();
        Timing.RunCoroutine(TransitionAsync());
        CarManager.Instance.Open();
    }

    public void Close()
    {
        gameObject.SetActive(false);
        CarManager.Instance.Close();
    }

    public void ClosePopup()
    {
        popupNoMoney.SetActive(false);
    }

    IEnumerator<float> TransitionAsync()
    {
        if(GameManager.Instance.isTest)
        {
            timer = 1f;
        }
        // Makes MenuManager.BackAction ignore input until the slides have had time to finish.
        MenuManager.Instance.isAnimating = true;
        // Each button starts off-screen and cannot be pressed until its own tween completes, so no
        // press can land mid-slide.
        prevRect.anchoredPosition = new Vector2(-95, prevRect.anchoredPosition.y);
        prevRect.gameObject.GetComponent<Button>().interactable = false;
        prevRect.LeanMoveX(80, timer).setOnComplete(()=> { 
            prevRect.gameObject.GetComponent<Button>().interactable = true;
        });
        
        nextRect.anchoredPosition = new Vector2(95, nextRect.anchoredPosition.y);
        nextRect.gameObject.GetComponent<Button>().interactable = false;
        nextRect.LeanMoveX(-80, timer).setOnComplete(() => {
            nextRect.gameObject.GetComponent<Button>().interactable = true;
        });

        okayRect.anchoredPosition = new Vector2(okayRect.anchoredPosition.x, -70);
        okayRect.gameObject.GetComponent<Button>().interactable = false;
        okayRect.LeanMoveY(90, timer).setOnComplete(() => {
            okayRect.gameObject.GetComponent<Button>().interactable = true;
        });
        // Waits exactly as long as the tweens before releasing the menu lock.
        yield return Timing.WaitForSeconds(timer);
        MenuManager.Instance.isAnimating = false;
    }

    #region BUTTONS

    public void OnBuy()
    {
        ClosePopup();
        // A failed purchase shows the no-money popup, which takes the next back press, and opens
        // a rewarded ad.
        if (CarManager.Instance.BuyCar())
        {
            coinText.text = PlayerManager.Instance.CurrentMoney.ToString();
            CloseBuy();
        }
        else
        {
            popupNoMoney.SetActive(true);
            MenuManager.Instance.popup = true;
            AdManager.Instance.OnRewardShow();
           
        }
    }

    public void OnNext()
    {
        // A false result leads to the buy button and price for the car now on show; a true result
        // hides the buy button.
        if (!CarManager.Instance.NextCar())
        {
            OpenBuy();
        }
        else
        {
            CloseBuy();
        }
    }

    public void OnPrevious()
    {
        if (!CarManager.Instance.PreviousCar())
        {
            OpenBuy();
        }
        else
        {
            CloseBuy();
        }

    }

    public void OnAccept()
    {
        // A car that still needs buying is on show, so Accept is ignored until the player buys it
        // or browses to another car.
        if (buyButton.activeInHierarchy)
        {
            return;
        }
        MenuManager.Instance.LevelSelect();
        Close();
    }

    #endregion
}
