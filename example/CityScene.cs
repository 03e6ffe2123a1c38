/*
 * Builds the city scene in code for the example run. The constructor creates the objects the
 * game's scripts use and wires their public fields directly and their private fields through Set.
 * AddMission adds missions afterwards, and Play activates everything. DriveTo then takes the
 * player's part. The order matters: fields are set while root is inactive, and Play comes last,
 * because Mission.Awake reads checkpointsContainer when it first runs. Car reads the active player
 * vehicle rather than the prefab built here, so it is read only after Play.
 */
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The city scene's objects, built from the game's own components as the scene file holds them:
/// built under an inactive root, their fields set, then activated by Play.
/// </summary>
public class CityScene
{
    /// <summary>
    /// Add puts every object given no parent under this object, so none of those components runs
    /// until Play activates it.
    /// </summary>
    public readonly GameObject root = new GameObject("City");
    /// <summary>
    /// Holds the car and pizza templates. It is never activated here, so the templates stay inert;
    /// cityInit.carInventory and the mission's prefabToPlaceOnCar reference them.
    /// </summary>
    public readonly GameObject prefabs = new GameObject("Prefabs");
    public SaveSystem saveSystem;
    public Ads ads;
    public WheelsInventory wheelsInventory;
    /// <summary>
    /// Handed to WheelsInventory's private wheelsMaterial field through Set.
    /// </summary>
    public Material wheelsMaterial = new Material();
    public CityInit cityInit;
    public CarTransformer carTransformer;
    public MissionStartScreen startScreen;
    public MissionRewardScreen rewardScreen;
    public MissionFailedScreen failedScreen;
    public TextMeshProUGUI countdownText, timerText, progressText, driftText;
    public MissionTimer missionTimer;
    public CheckpointProgress checkpointProgress;
    public PauseMenu pauseMenu;
    public MissionManager missionManager;
    public GameObject deliveryItem;

    /// <summary>
    /// This is the vehicle the scene is playing with, not the car prefab under prefabs.
    /// </summary>
    public RCC_CarControllerV3 Car => RCC_SceneManager.Instance.activePlayerVehicle;

    public CityScene()
    {
        root.SetActive(false);
        prefabs.SetActive(false);
        // The objects kept across scene loads are roots of their own, activated with the scene.
        saveSystem = Child("SaveSystem", null, false).AddComponent<SaveSystem>();
        ads = Child("Ads", null, false).AddComponent<Ads>();
        ads.adFrequencyInSeconds = 60;
        wheelsInventory = Child("WheelsInventory", null, false).AddComponent<WheelsInventory>();
        var wheels = ScriptableObject.CreateInstance<WheelBase>();
        wheels.wheelId = 1;
        // These two WheelsInventory fields are private. A misspelt name makes GetField return
        // null, so SetValue then throws.
        Set(wheelsInventory, "wheelsMaterial", wheelsMaterial);
        Set(wheelsInventory, "wheels", new[] { wheels });

        deliveryItem = new GameObject("Pizza");
        deliveryItem.transform.SetParent(prefabs.transform);
        // Mission's marker and ResetPoint compare the entering collider's tag with this one. The 2
        // by 1.5 by 4 box gives those triggers something to hit.
        var car = new GameObject("Car") { tag = Constants.PLAYER_TAG };
        car.transform.SetParent(prefabs.transform);
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<BoxCollider>().size = new Vector3(2, 1.5f, 4);
        var carData = car.AddComponent<Car>();
        carData.bodyMaterial = new Material();
        carData.deliveryItemsContainer = new GameObject("DeliveryItems");
        carData.deliveryItemsContainer.transform.SetParent(car.transform);
        var item = new GameObject("Pizza");
        item.transform.SetParent(carData.deliveryItemsContainer.transform);
        item.transform.localPosition = new Vector3(0, 1, -1);
        item.SetActive(false);

        cityInit = Add<CityInit>("CityInit");
        cityInit.carInventory = ScriptableObject.CreateInstance<CarInventory>();
        // The inventory lists this single prefab.
        cityInit.carInventory.cars = new System.Collections.Generic.List<GameObject> { car };
        carTransformer = Add<CarTransformer>("CarTransformer");
        // The spawn point is CityInit's own object, which keeps the default position under root.
        carTransformer.carSpawnTransform = cityInit.transform;
        Add<DriftCounter>("DriftCounter");
        // The drift text starts inactive. DriftMissionCounterManager activates it when a drift
        // mission starts and hides it on any mission exit.
        Add<DriftMissionCounterManager>("DriftMissionCounter").driftScoreTMP = driftText = Text("DriftScore", null, false);
        missionManager = Add<MissionManager>("MissionManager");

        var screens = Add<MissionScreen>("MissionScreen");
        // All three screens start inactive. Their Show methods, or Continue and Retry, toggle
        // them; their texts and the start button are children, so each shows and hides with its
        // screen.
        screens.missionScreen = startScreen = Add<MissionStartScreen>("MissionStartScreen", screens.transform, false);
        startScreen.briefingTMP = Text("Briefing", startScreen.transform);
        startScreen.rewardTMP = Text("Reward", startScreen.transform);
        startScreen.startMissionButton = Add<Button>("StartButton", startScreen.transform);
        screens.missionRewardScreen = rewardScreen = Add<MissionRewardScreen>("MissionRewardScreen", screens.transform, false);
        rewardScreen.rewardTMP = Text("Reward", rewardScreen.transform);
        screens.missionFailedScreen = failedScreen = Add<MissionFailedScreen>("MissionFailedScreen", screens.transform, false);

        var countdown = Add<MissionStartCountdown>("MissionStartCountdown");
        // Only the Animator is assigned to a field; the AudioSource is just present on the same
        // object.
        countdown.gameObject.AddComponent<AudioSource>();
        countdown.textAnimator = countdown.gameObject.AddComponent<Animator>();
        countdown.countdownTMP = countdownText = Text("Countdown", countdown.transform);
        var timers = Add<MissionTimerManager>("MissionTimerManager");
        // The timer starts inactive. Its private timerObject is pointed by reflection at the Time
        // text that Program reads as timerText.
        timers.missionTimer = missionTimer = Add<MissionTimer>("MissionTimer", timers.transform, false);
        Set(missionTimer, "timerObject", timerText = Text("Time", missionTimer.transform));
        var progress = Add<CheckpointProgressManager>("CheckpointProgressManager");
        // Starts inactive; CheckpointProgress.Show activates it.
        progress.checkpointProgress = checkpointProgress = Add<CheckpointProgress>("CheckpointProgress", progress.transform, false);
        checkpointProgress.progressTMP = Text("Progress", checkpointProgress.transform);

        pauseMenu = Add<PauseMenu>("PauseMenu");
        pauseMenu.pauseButton = Child("PauseButton", pauseMenu.transform);
        // The menu panel starts hidden. The retry, garage, exit and respawn objects and the money
        // text are its children, so they appear with it, while pauseButton stays visible.
        pauseMenu.pauseMenu = Child("Menu", pauseMenu.transform, false);
        pauseMenu.retryButton = Child("Retry", pauseMenu.pauseMenu.transform);
        pauseMenu.backToGarage = Child("BackToGarage", pauseMenu.pauseMenu.transform);
        pauseMenu.exitMissionButton = Child("ExitMission", pauseMenu.pauseMenu.transform);
        pauseMenu.respawnButton = Child("Respawn", pauseMenu.pauseMenu.transform);
        pauseMenu.moneyTMP = Text("Money", pauseMenu.pauseMenu.transform);
        pauseMenu.loadingScreen = Add<LoadingScreen>("LoadingScreen", null, false);
        pauseMenu.loadingScreen.sceneIndex = 1;
    }

    /// <summary>
    /// A mission with its marker, its starting line and a chain of trigger checkpoints.
    /// </summary>
    public T AddMission<T>(int id, Vector3 marker, Vector3 startingLine, params Vector3[] checkpoints) where T : Mission
    {
        // The object is named after the type and id, for example DeliveryMission1. ParkourMission
        // passes this name on as MissionName.
        var mission = Add<T>(typeof(T).Name + id);
        mission.transform.position = marker;
        // Trigger reuses a BoxCollider already on the object, as RequireComponent may add one, or
        // adds one. The marker becomes a 4-unit trigger cube.
        Trigger(mission.gameObject, 4);
        (mission.missionId, mission.reward, mission.briefing) = (id, 5000, "Mission " + id);
        // StartingLine and Checkpoints hang under root, not under the mission, so their world
        // positions do not follow the marker.
        mission.carStartingPosition = Child("StartingLine", root.transform).transform;
        mission.carStartingPosition.position = startingLine;
        // This must be set before Play, since Mission.Awake collects the checkpoints from this
        // container's children.
        mission.checkpointsContainer = Child("Checkpoints", root.transform);
        foreach (var position in checkpoints)
        {
            // Checkpoints are added in argument order. Mission.Awake collects them in this order,
            // and ParkourMission requires them to be crossed in it.
            var checkpoint = Add<Checkpoint>("Checkpoint", mission.checkpointsContainer.transform);
            checkpoint.transform.position = position;
            // Each checkpoint is a 6-unit trigger cube.
            Trigger(checkpoint.gameObject, 6);
        }
        return mission;
    }

    public void Play()
    {
        // These three were made with a null parent, outside root, so root's activation does not
        // reach them and they are activated one by one.
        foreach (var kept in new Component[] { saveSystem, ads, wheelsInventory }) kept.gameObject.SetActive(true);
        root.SetActive(true);
        // One step follows activation, so Program can read the spawned Car right after Play
        // returns.
        EngineLoop.Step();
    }

    /// <summary>
    /// The player's part: steers the car at the target at a steady speed while it has control.
    /// </summary>
    public void DriveTo(Vector3 target, float speed = 15f)
    {
        // The loop stops when the car is within 0.5 units of the target, or when canControl turns
        // false (for example after FreezeCar). The 3000-step cap keeps an unreachable target from
        // hanging the run.
        for (int i = 0; i < 3000 && Car.canControl && Vector3.Distance(Car.transform.position, target) > 0.5f; i++)
        {
            var direction = (target - Car.transform.position).normalized;
            // Heading and velocity point the same way, so the angle between them is 0 and
            // DriftCounter never counts these drives as a drift.
            Car.transform.rotation = Quaternion.LookRotation(direction);
            Car.rigid.velocity = direction * speed;
            EngineLoop.Step();
        }
        // The velocity is zeroed at the end, so the final step leaves the car resting near the
        // target instead of carrying it on.
        Car.rigid.velocity = Vector3.zero;
        EngineLoop.Step();
    }

    /// <summary>
    /// A null parent means root, so the component stays inactive until Play unless its parent lies
    /// outside root.
    /// </summary>
    public T Add<T>(string name, Transform parent = null, bool active = true) where T : Component =>
        Child(name, parent ?? root.transform, active).AddComponent<T>();

    /// <summary>
    /// Unlike Add, a null parent here leaves the object at the top of the scene hierarchy. That is
    /// how the constructor keeps SaveSystem, Ads and WheelsInventory outside root.
    /// </summary>
    public static GameObject Child(string name, Transform parent, bool active = true)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent);
        child.SetActive(active);
        return child;
    }

    public TextMeshProUGUI Text(string name, Transform parent, bool active = true) => Add<TextMeshProUGUI>(name, parent, active);

    /// <summary>
    /// The collider is the same size on every side. Calling this again on the same object resizes
    /// its existing collider rather than adding a second one.
    /// </summary>
    public static void Trigger(GameObject target, float size)
    {
        var box = target.GetComponent<BoxCollider>() ?? target.AddComponent<BoxCollider>();
        (box.isTrigger, box.size) = (true, Vector3.one * size);
    }

    /// <summary>
    /// Sets a private serialized field, as the scene file does.
    /// </summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
