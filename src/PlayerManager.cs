/*
 * Persistent singleton that owns the player's money and the current car. At each stage start it
 * finds the scene's CarUserControl, takes its CarController and ExcavatorController, plays the
 * start cinematic, and paints the car with the car manager's material. Money is read from
 * PlayerPrefs, defaulting to 50, and changes only through AddMoney, which raises coinUpdated. Save
 * writes the balance back. hasDirt records whether the excavator carries a load: GetDirt sets it
 * and PutDirt clears it.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class PlayerManager : MonoBehaviour
{
    public delegate void CoinUpdated();
    public CoinUpdated coinUpdated;

    public bool hasDirt;
    public bool ableToMove = true;

    public CarController m_Car;
    public CarUserControl userControl;
    public ExcavatorController excavatorController;


    public static PlayerManager Instance;
    [SerializeField]
    private int currentMoney;

    public Vector3 CurrentPosition
    {
        get { return m_Car.playerTransform.position; }
    }
    

    public int CurrentMoney
    {
        get { return currentMoney; }
    }

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
            // Only the surviving instance loads the balance, so destroyed duplicates never touch
            // it.
            currentMoney = PlayerPrefs.GetInt(Constants.MoneyKey, 50);
        }
    }

    private void Start()
    {
        // A game over halts the car, and each stage start looks up the car references in the
        // loaded scene again.
        GameManager.Instance.gameOver += StopMovement;
        GameManager.Instance.start += GetCar;
    }

    private void OnDestroy()
    {
        GameManager.Instance.gameOver -= StopMovement;
        GameManager.Instance.start -= GetCar;
    }

    public void AddMoney(int money, bool isSave = true)
    {
        currentMoney += money;
        coinUpdated?.Invoke();
        if (isSave)
        {
            Save();
        }
    }

    public bool IsEnough(int money)
    {
        return currentMoney >= money;
    }


    public void Save()
    {
        PlayerPrefs.SetInt(Constants.MoneyKey, currentMoney);
    }

    void GetCar()
    {
        userControl = FindObjectOfType<CarUserControl>();
        // If the scene has no CarUserControl, these lookups leave m_Car and excavatorController
        // null; ArrowObject checks m_Car for exactly that case.
        m_Car = userControl?.GetComponent<CarController>();
        excavatorController = userControl?.GetComponent<ExcavatorController>();

        if (userControl)
        {
            CinematicManager.Instance.ShowCamera(CinematicType.Start, userControl.transform);
            CinematicManager.Instance.Play();
            foreach (MeshRenderer m in m_Car.meshRenderers)
            {
                m.sharedMaterial = CarManager.Instance.GetMaterial();
            }
        }
    }


    public void GetDirt()
    {
        hasDirt = true;
        excavatorController.ShowDirt();
    }

    public void PutDirt()
    {
        hasDirt = false;
        excavatorController.HideDirt();
    }

    public void StopMovement()
    {
        // Does nothing until a car has been found.
        if (userControl == null) return;
        userControl.StopMovement();
        // Passes zero steering and acceleration with full footbrake and handbrake, then calls
        // Stop.
        m_Car.Move(0, 0, 1,1);
        m_Car.Stop();
    }

    public void ResumeMovement()
    {
        // Passes acceleration -1 and footbrake -1 with the handbrake released, then hands control
        // back to the user script.
        m_Car.Move(0, -1, -1, 0);
        userControl.ResumeMovement();
    }

}
