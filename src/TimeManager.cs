/*
 * Counts the stage timer down from 120 s whenever the game is not over, not paused and not showing
 * an ad. It reports every tick through timeUpdate and calls GameOver when the timer reaches zero.
 */
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    public delegate void TimeUpdate(float t);
    public TimeUpdate timeUpdate;

    public const float maxTime = 120f;
    public const float additionalTime = 50f;
    public float currentTime = maxTime;
    public static TimeManager Instance;


    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        currentTime = maxTime;
    }      

    void Update()
    {
        if (GameManager.Instance.isGameOver)
        {
            return;
        }
        if (GameManager.Instance.isPause)
        {
            return;
        }
        if (AdManager.Instance.isShowingAds)
        {
            return;
        }
        currentTime -= Time.deltaTime;
        timeUpdate?.Invoke(currentTime);
        // GameOver sets isGameOver, so the next frame returns early and this call fires only once.
        if (currentTime <= 0)
        {
            GameManager.Instance.GameOver();
        }
    }

    public void AddTime()
    {
        // The bonus grows with the time left: at 30 s remaining the timer becomes 30 + 50 + 3 = 83
        // s.
        currentTime += additionalTime + currentTime / 10f;
        timeUpdate?.Invoke(currentTime);
    }
}
