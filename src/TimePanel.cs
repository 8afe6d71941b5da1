/*
 * Shows the seconds sent by TimeManager's timeUpdate event as minutes:seconds, with both parts
 * zero-padded to two digits.
 */
using TMPro;
using UnityEngine;

public class TimePanel : MonoBehaviour
{
    public TextMeshProUGUI timerText;

    private void Start()
    {
        TimeManager.Instance.timeUpdate += UpdateTime;
    }

    private void OnDisable()
    {
        TimeManager.Instance.timeUpdate -= UpdateTime;
    }

    private void UpdateTime(float time)
    {
        var timeSpan = System.TimeSpan.FromSeconds(time);
        // Minutes leaves out whole hours, so 3725 seconds shows as 02:05.
        timerText.text = string.Format("{0:D2}:{1:D2}", timeSpan.Minutes, timeSpan.Seconds);
    }
}
