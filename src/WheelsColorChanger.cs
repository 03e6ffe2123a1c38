/*
 * Lets the player preview wheel colors on the active vehicle through a color picker and pay to
 * keep one. Each picker change is applied to the car immediately. The color found when the panel
 * is enabled is remembered, and disabling the panel restores it unless a paid Apply_Click has
 * replaced the remembered color.
 */
using UnityEngine;
using TMPro;

public class WheelsColorChanger : MonoBehaviour
{
    public CUIColorPicker colorPicker;
    public int price;
    public TextMeshProUGUI priceTMP;
    public GameObject notEnoughMoneyUI;

    private string PRICE_FORMAT = "${0}";

    private Color initialColor;

    public void Awake()
    {
        priceTMP.text = string.Format(PRICE_FORMAT, price);
        // The callback is registered once in Awake, so it stays in place across enable and disable
        // cycles.
        colorPicker.SetOnValueChangeCallback(UpdateColor);
    }

    private void OnEnable()
    {
        initialColor = RCC_SceneManager.Instance.activePlayerVehicle.GetComponent<Car>().wheelsColor;
    }

    private void OnDisable()
    {
        Color wheelsColor = RCC_SceneManager.Instance.activePlayerVehicle.GetComponent<Car>().wheelsColor;
        if (initialColor != wheelsColor) {
            RCC_SceneManager.Instance.activePlayerVehicle.GetComponent<Car>().SetWheelsColor(initialColor);
        }
    }

    private void UpdateColor(Color color) {
        RCC_SceneManager.Instance.activePlayerVehicle.GetComponent<Car>().SetWheelsColor(color);
    }

    public void Apply_Click() {
        if (SaveSystem.Instance.HasEnoughCurrency(price))
        {
            SaveSystem.Instance.SubtractPrimaryCurrency(price);
            RCC_SceneManager.Instance.activePlayerVehicle.GetComponent<Car>().SaveCarData();
            // Updating the remembered color to the paid one keeps OnDisable from reverting the
            // purchase.
            initialColor = RCC_SceneManager.Instance.activePlayerVehicle.GetComponent<Car>().wheelsColor;
            MenuNavigation.Instance.NavigateBack();

        }
        else
        {
            notEnoughMoneyUI.SetActive(true);
        }
    }
}
