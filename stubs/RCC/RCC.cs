// Stand-in for Realistic Car Controller: the parts of it the game's scripts call. The car's physics
// is not rebuilt; its Rigidbody moves by its velocity.
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class RCC_CarControllerV3 : MonoBehaviour
{
    public delegate void onRCCPlayerSpawned(RCC_CarControllerV3 RCC);
    public static event onRCCPlayerSpawned OnRCCPlayerSpawned;

    public Rigidbody rigid;
    public bool canControl = true;
    public float fuelTank = 62f, fuelTankCapacity = 62f;
    public float damage;

    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
    }

    internal static void Spawned(RCC_CarControllerV3 car) => OnRCCPlayerSpawned?.Invoke(car);
}

public class RCC
{
    /// <summary>
    /// The isEngineRunning argument is ignored here; Realistic Car Controller's SpawnRCC also
    /// starts or stops the spawned car's engine by it.
    /// </summary>
    public static RCC_CarControllerV3 SpawnRCC(RCC_CarControllerV3 vehicle, Vector3 position, Quaternion rotation, bool registerAsPlayerVehicle, bool isControllable, bool isEngineRunning)
    {
        var car = Object.Instantiate(vehicle, position, rotation);
        car.gameObject.SetActive(true);
        car.canControl = isControllable;
        if (registerAsPlayerVehicle)
        {
            RCC_SceneManager.Instance.activePlayerVehicle = car;
            RCC_CarControllerV3.Spawned(car);
        }
        return car;
    }
}

public class RCC_SceneManager
{
    static RCC_SceneManager instance;
    public static RCC_SceneManager Instance => instance ??= new RCC_SceneManager();

    public RCC_CarControllerV3 activePlayerVehicle;
}

public class RCC_Settings
{
    public enum ControllerType { Keyboard, Mobile }
    public enum BehaviorType { Simulator, Racing, Drift }
    public enum Units { KMH, MPH }
    public enum MobileController { TouchScreen, Gyro, SteeringWheel }

    static RCC_Settings instance;
    public static RCC_Settings Instance => instance ??= new RCC_Settings();

    public ControllerType controllerType;
    public BehaviorType behaviorType;
    public Units units;
    public MobileController mobileController;
}

public static class RCC_Customization
{
    public static void Repair(RCC_CarControllerV3 car) => car.damage = 0;
}
