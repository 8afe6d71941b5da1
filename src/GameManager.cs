/*
 * Persistent singleton that holds game state and raises the start, gameOver, complete, pause,
 * resume and exit events used by panels and managers. SelectStage records the stage, saves and
 * starts the loading panel, which calls StartStage once the game scene is up. Next, Restart and
 * Exit cancel every tween and coroutine before loading, so nothing from the old stage keeps
 * running. Pause and Resume also set Time.timeScale. The highest stage reached is stored in
 * PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public delegate void GameStatusAction();
    public GameStatusAction start;
    public GameStatusAction gameOver;
    public GameStatusAction complete;
    public GameStatusAction pause;
    public GameStatusAction resume;
    public GameStatusAction exit;

    public static GameManager Instance;

    public bool isTest;
    public bool inGameTest;

    [Space(10)]
    public bool isGameOver;
    public bool isPause;

    private const int maxLevel = 6;
    public int stage = 0;

    public bool hasAlreadyRate = false;
    private void Awake()
    {
        // A second copy destroys itself, so the events always have a single owner.
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    IEnumerator Start()
    {
        // Waits one frame so other components can subscribe to start in their own Start before a
        // test run raises it.
        yield return null;
        if (inGameTest)
        {
            StartStage();
        }
    }


    #region GAME

    public int GetMaxStage()
    {
        return PlayerPrefs.GetInt(Constants.StageKey, 0);
    }

    public void Save()
    {
        PlayerManager.Instance.Save();
        // Save only ever raises the stored maximum: replaying stage 2 after reaching 4 leaves 4
        // stored.
        if(stage <= GetMaxStage())
        {
            return;
        }
        PlayerPrefs.SetInt(Constants.StageKey, stage);
    }

    public void SelectStage(int level)
    {
        // Selecting level 6 loads scene 0 instead of a stage.
        if(level == maxLevel)
        {
            SceneManager.LoadScene(0);
            return;
        }
        stage = level;
        Save();
        LoadingPanel.Instance.Loading();
    }

    public void Next()
    {
        Save();
        // GameOver raises gameOver, so listeners such as the player's StopMovement run before the
        // next stage loads.
        GameOver();
        LeanTween.cancelAll();
        MEC.Timing.KillCoroutines();
        SelectStage(stage + 1);
    }

    public void StartStage()
    {
        start?.Invoke();
        isPause = false;
        isGameOver = false;
    }

    public void SkipMenu()
    {
        exit?.Invoke();
    }
    public void Complete()
    {
        isGameOver = true;
        complete?.Invoke();
    }

    public void Restart()
    {
        isGameOver = false;
        // Restores the time scale without raising resume.
        Resume(false);
        LeanTween.cancelAll();
        MEC.Timing.KillCoroutines();
        LoadingPanel.Instance.Loading();
    }

    public void Exit()
    {
        Resume(false);
        // This is set after Resume clears it. MenuManager reads isPause in its Start and goes
        // straight to car selection.
        isPause = true;
        PlayerManager.Instance.StopMovement();
        LeanTween.cancelAll();
        MEC.Timing.KillCoroutines();
        SceneManager.LoadScene(0);
    }
    public void GameOver()
    {
        isGameOver = true;
        gameOver?.Invoke();
    }


    public void Pause()
    {
        Time.timeScale = 0f;
        isPause = true;
        pause?.Invoke();
    }

    public void Resume(bool isInvoke = true)
    {
        Time.timeScale = 1f;
        isPause = false;
        if (isInvoke)
        {
            resume?.Invoke();
        }
    }

    #endregion
}
