/*
 * Prepares the city scene. Awake caps the frame rate at 60. Start switches RCC to mobile controls
 * and spawns the saved active car at this object's position and rotation. It then applies racing
 * behaviour, speed units and steering mode read from PlayerPrefs.
 */
using System.Linq;
using UnityEngine;

public class CityInit : MonoBehaviour
{
    public CarInventory carInventory;
    public bool dontSpawnCar;

    void Awake()
    {
        Application.targetFrameRate = 60;
    }

    void Start()
    {
        // Resetting the flag here means the car is always spawned, whatever was set in the
        // inspector.
        dontSpawnCar = false;

        RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;

        if (!dontSpawnCar)
        {
            var carId = SaveSystem.Instance.LoadActiveCarId();

            // Single throws unless exactly one inventory car has the saved car id.
            RCC.SpawnRCC(carInventory.cars.Where(c => c.GetComponent<Car>().carId == carId).Single().GetComponent<RCC_CarControllerV3>(), this.gameObject.transform.position, this.gameObject.transform.rotation, true, true, true);
        }

        RCC_Settings.Instance.behaviorType = RCC_Settings.BehaviorType.Racing;

        // With no stored setting this defaults to KM; any stored value other than KM selects MPH.
        var units = PlayerPrefs.GetInt(Constants.UNITS_SETTINGS, Constants.KM);

        if (units == Constants.KM)
        {
            RCC_Settings.Instance.units = RCC_Settings.Units.KMH;
        }
        else
        {
            RCC_Settings.Instance.units = RCC_Settings.Units.MPH;
        }

        var mobileController = PlayerPrefs.GetInt(Constants.STEERING_SETTINGS, Constants.BUTTONS_STEERING);

        switch (mobileController)
        {
            case Constants.BUTTONS_STEERING:
                RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
                break;
            case Constants.WHEEL_STEERING:
                RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.SteeringWheel;
                break;
            case Constants.TILT_STEERING:
                RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.Gyro;
                break;
            // Unrecognized stored steering values fall back to touch-screen buttons.
            default:
                RCC_Settings.Instance.mobileController = RCC_Settings.MobileController.TouchScreen;
                break;
        }

    }
}
