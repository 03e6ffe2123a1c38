/*
 * Checks that starting the city spawns the car whose id was saved last, places it at the city
 * start object and applies the saved units and tilt-steering preferences to RCC_Settings.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void CityStartSpawnsTheSavedCarAndAppliesThePrefs()
    {
        scene.Play();
        var first = scene.Car.GetComponent<Car>();
        first.carId = 7;
        first.SaveCarData();
        Restart();
        // A second inventory car with id 7 is added after the restart, so the saved id must select
        // it.
        var second = Object.Instantiate(scene.cityInit.carInventory.cars[0], scene.prefabs.transform);
        second.GetComponent<Car>().carId = 7;
        scene.cityInit.carInventory.cars.Add(second);
        scene.cityInit.transform.position = new Vector3(5, 0, 5);
        PlayerPrefs.SetInt(Constants.UNITS_SETTINGS, Constants.MI);
        PlayerPrefs.SetInt(Constants.STEERING_SETTINGS, Constants.TILT_STEERING);
        scene.Play();

        Assert.Equal(7, scene.Car.GetComponent<Car>().carId);
        Assert.Equal(new Vector3(5, 0, 5), scene.Car.transform.position);
        Assert.Equal(RCC_Settings.Units.MPH, RCC_Settings.Instance.units);
        // Tilt steering maps to the Gyro mobile controller and also switches the controller type
        // to Mobile.
        Assert.Equal(RCC_Settings.MobileController.Gyro, RCC_Settings.Instance.mobileController);
        Assert.Equal(RCC_Settings.ControllerType.Mobile, RCC_Settings.Instance.controllerType);
    }
}
