using UnityEngine;

/// <summary>
/// A car's customisable data, on each car prefab beside RCC_CarControllerV3.
/// </summary>
public class Car : MonoBehaviour
{
    public int carId;
    public bool isUnlocked;
    public Material bodyMaterial;
    public Color wheelsColor;
    public int wheelsId;
    public float rideHeight;
    public GameObject deliveryItemsContainer;

    void Start()
    {
        CarSettings settings = SaveSystem.Instance.LoadCarSettings(carId);

        // A car never saved keeps its inspector values.
        if (settings != null)
        {
            isUnlocked = settings.IsUnlocked;
            bodyMaterial.color = settings.BodyColor.GetColor();
            wheelsId = settings.WheelsId;
            rideHeight = settings.RideHeight;
            SetWheelsColor(settings.WheelsColor.GetColor());
        }
    }

    public void SetWheelsColor(Color color)
    {
        wheelsColor = color;
        WheelsInventory.Instance.SetWheelColor(color);
    }

    public void SaveCarData()
    {
        SaveSystem.Instance.SaveCarSettings(this);
    }
}
