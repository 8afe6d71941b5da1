/*
 * Tracks which menu screen is showing and handles back navigation from Escape or a back button.
 * Back goes from level selection to car selection, and from car selection to the main menu. It is
 * ignored while a panel animation runs. In car selection, a set popup flag absorbs one back press
 * and is then cleared.
 */
using UnityEngine;

public class MenuManager : MonoBehaviour
{
    public CarPanel carPanel;
    public MenuPanel menuPanel;
    public StagePanel levelPanel;

    MenuStatus menuStatus;
    public static MenuManager Instance;

    public bool popup;
    public bool isAnimating;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        if (GameManager.Instance.isPause)
        {
            // GameManager.Exit leaves isPause true, so returning from a stage opens car selection
            // directly instead of the main menu.
            OnSkipMenu();
        }
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            BackAction();
        }
    }

    public void BackAction()
    {
        if (isAnimating)
        {
            return;
        }
        switch (menuStatus)
        {
            case MenuStatus.Car:
                if (popup)
                {
                    popup = false;

                    return;
                }
                menuStatus = MenuStatus.Main;
                carPanel.Close();
                menuPanel.Open();
                break;
            case MenuStatus.Level:
                menuStatus = MenuStatus.Car;
                levelPanel.Close();
                carPanel.Open();
                break;
        }
    }

    public void OnSkipMenu()
    {
        CarSelect();
    }

    public void OnStartMenu()
    {
        menuPanel.Open();
        AdManager.Instance.OnBannerShow();
    }

    public void LevelSelect()
    {
        menuStatus = MenuStatus.Level;
        levelPanel.Open();
        carPanel.Close();

    }

    public void CarSelect()
    {
        // Requests an interstitial ad every time car selection opens.
        AdManager.Instance.OnInterstitialShow();

        menuStatus = MenuStatus.Car;
        carPanel.Open();
        menuPanel.Close();
    }
}
