using UnityEngine;

/// <summary>
/// Persistent singleton that holds the showroom vehicles as its children, their prices and
/// materials, and which of them are owned and selected.
/// </summary>
public class CarManager : MonoBehaviour
{
    public delegate void CarAction();
    public CarAction buyCar;

    public static CarManager Instance;

    public CarObject[] cars;
    public int[] prices;
    public Material[] materials;

    int index;
    int selected;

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
        }
    }

    public void Open()
    {
        cars[index].gameObject.SetActive(true);
    }

    public void Close()
    {
        cars[index].gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the next vehicle, wrapping after the last; returns whether it is owned.
    /// </summary>
    public bool NextCar()
    {
        return ShowCar((index + 1) % cars.Length);
    }

    public bool PreviousCar()
    {
        return ShowCar((index + cars.Length - 1) % cars.Length);
    }

    bool ShowCar(int i)
    {
        Close();
        index = i;
        Open();
        // An owned vehicle becomes the one driven in the stage.
        if (!IsOwned())
        {
            return false;
        }
        selected = index;
        return true;
    }

    bool IsOwned()
    {
        // Vehicle 0 is owned from the start.
        return index == 0 || PlayerPrefs.GetInt("car" + index, 0) == 1;
    }

    public int GetPrice()
    {
        return prices[index];
    }

    public bool BuyCar()
    {
        if (!PlayerManager.Instance.IsEnough(GetPrice()))
        {
            return false;
        }
        PlayerManager.Instance.AddMoney(-GetPrice());
        PlayerPrefs.SetInt("car" + index, 1);
        selected = index;
        buyCar?.Invoke();
        return true;
    }

    public Material GetMaterial()
    {
        return materials[selected];
    }
}
