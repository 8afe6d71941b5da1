using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Level
{
    public List<DirtObject> dirtObjects;
}

/// <summary>
/// Scene-local job sequence of the stage: each job's parking marker reveals its dirt pile and truck,
/// three scoops load the truck, and the last truck completes the stage.
/// </summary>
public class DirtManager : MonoBehaviour
{
    public delegate void DirtAction();
    public DirtAction getDirt;
    public DirtAction getTruck;
    public DirtAction excavatorEnter;
    public DirtAction excavatorExit;
    public DirtAction newObjective;

    public static DirtManager Instance;

    public ArrowObject objectivePointer;
    public IndicatorObject indicator;
    /// <summary>
    /// The jobs of each stage, hidden until their marker reveals them.
    /// </summary>
    public Level[] levels;

    public int objectiveIndex;
    public int currentDirtCount;

    public List<DirtObject> CurrentLevel
    {
        get { return levels[GameManager.Instance.stage].dirtObjects; }
    }

    DirtObject CurrentDirt
    {
        get { return CurrentLevel[objectiveIndex]; }
    }

    public bool IsComplete
    {
        get { return objectiveIndex >= CurrentLevel.Count; }
    }

    public Vector3 DirtPosition
    {
        get { return CurrentDirt.dirtCollider.GetPosition; }
    }

    public bool CanDig
    {
        get { return CurrentDirt.gameObject.activeSelf; }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        OpenIndicator();
    }

    void OpenIndicator()
    {
        indicator.transform.position = CurrentDirt.dirtCollider.indicatorTransform.position;
        indicator.Open();
    }

    public bool IsSameObject(DirtObject dirtObject)
    {
        return CurrentDirt == dirtObject;
    }

    public void ShowDirt()
    {
        CurrentDirt.gameObject.SetActive(true);
    }

    public void ShowTruck()
    {
        PlayerManager.Instance.GetDirt();
        getTruck?.Invoke();
    }

    public void IncreaseDirt()
    {
        currentDirtCount++;
        PlayerManager.Instance.PutDirt();
        getDirt?.Invoke();
        if (currentDirtCount == Constants.MaxDirtCount)
        {
            CinematicManager.Instance.ShowCamera(CinematicType.Finish, CurrentDirt.truckCollider.transform);
            CurrentDirt.Complete();
        }
    }

    /// <summary>
    /// Runs after a truck's finish cinematic: the next job's marker opens, or the stage completes.
    /// </summary>
    public void SetNewObjective()
    {
        objectiveIndex++;
        currentDirtCount = 0;
        newObjective?.Invoke();
        getDirt?.Invoke();
        if (IsComplete)
        {
            GameManager.Instance.Complete();
            return;
        }
        TimeManager.Instance.AddTime();
        OpenIndicator();
    }
}
