/*
 * Shows the refuel panel when GasStation raises OnEnter and hides it on OnExit. The refuel button
 * fills the active car's tank to capacity, hides the panel and then raises OnRefueled.
 */
using UnityEngine;

/// <summary>
/// Shows the refuel panel while the player is at a gas station.
/// </summary>
public class GasStationUI : MonoBehaviour
{
    public delegate void Refueled();
    public static event Refueled OnRefueled;

    public GameObject refuelPanel;

    void Awake()
    {
        GasStation.OnEnter += ShowPanel;
        GasStation.OnExit += HidePanel;
    }

    void OnDestroy()
    {
        GasStation.OnEnter -= ShowPanel;
        GasStation.OnExit -= HidePanel;
        // OnRefueled is this class's static event, so destroying the UI also drops every listener
        // that others added to it.
        OnRefueled = null;
    }

    public void Refuel_Click()
    {
        var car = RCC_SceneManager.Instance.activePlayerVehicle;
        car.fuelTank = car.fuelTankCapacity;

        HidePanel();

        OnRefueled?.Invoke();
    }

    void ShowPanel()
    {
        refuelPanel.SetActive(true);
    }

    void HidePanel()
    {
        refuelPanel.SetActive(false);
    }
}
