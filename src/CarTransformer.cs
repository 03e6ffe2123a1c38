/*
 * Moves the player's car in response to static events from missions, reset points, water
 * collisions and the pause menu. lastResetPoint is the shared target for respawns. It is updated
 * on car spawn, reset point entry, mission start, retry and parkour exit. Retry returns the car to
 * the stored starting line, and parkour exit returns it to the mission trigger. Delivery start
 * clones a matching template onto the car, and delivery exit destroys that clone. Every move goes
 * through PositionCar, which runs the Reset coroutine on the active player vehicle's rigidbody.
 */
using System.Collections;
using UnityEngine;

public class CarTransformer : MonoBehaviour
{
    public Transform carSpawnTransform;

    /// <summary>
    /// Delivery clone created at mission start, kept so DeliveryMissionExit can destroy it.
    /// </summary>
    private GameObject _objectToPlaceOnCar;
    /// <summary>
    /// startingLineCoordinates serves Retry, missionTriggerCoordinates serves ParkourMissionExit,
    /// and lastResetPoint serves Respawn.
    /// </summary>
    private Transform startingLineCoordinates,
                      missionTriggerCoordinates,
                      lastResetPoint;

    /// <summary>
    /// Subscriptions here are paired with the removals in OnDestroy.
    /// </summary>
    void Awake()
    {
        RCC_CarControllerV3.OnRCCPlayerSpawned += CarSpawned;
        DeliveryMission.OnMissionStart += DeliveryMissionStart;
        DeliveryMission.OnMissionExit += DeliveryMissionExit;
        ParkourMission.OnMissionStart += ParkourMissionStart;
        ParkourMission.OnMissionExit += ParkourMissionExit;
        DriftMission.OnMissionStart += DriftMissionStart;
        Mission.OnRetryMission += Retry;
        ResetPoint.OnResetPointEnter += ResetPointEnter;
        WaterCollision.OnRespawn += Respawn;
        PauseMenu.OnRespawn += Respawn;
    }

    /// <summary>
    /// Every handler is unsubscribed, so the static mission and UI events keep no reference to this
    /// object.
    /// </summary>
    void OnDestroy()
    {
        RCC_CarControllerV3.OnRCCPlayerSpawned -= CarSpawned;
        DeliveryMission.OnMissionStart -= DeliveryMissionStart;
        DeliveryMission.OnMissionExit -= DeliveryMissionExit;
        ParkourMission.OnMissionStart -= ParkourMissionStart;
        ParkourMission.OnMissionExit -= ParkourMissionExit;
        DriftMission.OnMissionStart -= DriftMissionStart;
        Mission.OnRetryMission -= Retry;
        ResetPoint.OnResetPointEnter -= ResetPointEnter;
        WaterCollision.OnRespawn -= Respawn;
        PauseMenu.OnRespawn -= Respawn;
    }

    private void ResetPointEnter(Transform resetPointTransform)
    {
        lastResetPoint = resetPointTransform;
    }

    private void Respawn()
    {
        PositionCar(lastResetPoint);
    }

    private void CarSpawned(RCC_CarControllerV3 car)
    {
        lastResetPoint = carSpawnTransform;
    }

    private void MissionStartPositioning(Transform startingLine)
    {
        startingLineCoordinates = startingLine;
        lastResetPoint = startingLine;
        PositionCar(startingLine);
    }

    private void ParkourMissionStart(ParkourMissionStartArgs args)
    {
        missionTriggerCoordinates = args.MissionPosition;

        MissionStartPositioning(args.StartingLine);
    }

    private void DriftMissionStart(DriftMissionStartArgs args)
    {
        MissionStartPositioning(args.StartingLine);
    }

    private void DeliveryMissionStart(DeliveryMissionStartArgs args)
    {
        MissionStartPositioning(args.StartingLine);

        var activePlayerCar = RCC_SceneManager.Instance.activePlayerVehicle.GetComponent<Car>();

        // Templates are matched by GameObject name against the prefab passed in the start args,
        // not by reference.
        for(int i = 0; i < activePlayerCar.deliveryItemsContainer.transform.childCount; i++)
        {
            Transform child = activePlayerCar.deliveryItemsContainer.transform.GetChild(i);

            if (child.name == args.PrefabToPlaceOnCar.name)
            {
                // The clone is parented to the vehicle and gets the template's local position,
                // rotation and scale, so it sits where the template sits relative to the car.
                _objectToPlaceOnCar = Instantiate(child.gameObject, RCC_SceneManager.Instance.activePlayerVehicle.transform);

                _objectToPlaceOnCar.SetActive(true);
                _objectToPlaceOnCar.transform.localPosition = child.localPosition;
                _objectToPlaceOnCar.transform.localRotation = child.localRotation;
                _objectToPlaceOnCar.transform.localScale = child.localScale;
            }
        }

    }

    private void Retry()
    {
        PositionCar(startingLineCoordinates);

        lastResetPoint = startingLineCoordinates;
    }

    private void ParkourMissionExit()
    {
        PositionCar(missionTriggerCoordinates);

        lastResetPoint = missionTriggerCoordinates;
    }

    private void DeliveryMissionExit()
    {
        if (_objectToPlaceOnCar != null)
        {
            Destroy(_objectToPlaceOnCar);
        }
    }


    private void PositionCar(Transform targetTransform)
    {
        // Position and rotation are read from the target transform now, at call time, and passed
        // by value to the coroutine.
        StartCoroutine(Reset(RCC_SceneManager.Instance.activePlayerVehicle.rigid, targetTransform.position, targetTransform.rotation));
    }

    /// <summary>
    /// Stops the car before teleporting. Very high drag and zeroed velocities kill motion, and the
    /// move waits one physics step after that. A second physics step passes before the saved drag
    /// values are restored, so the car does not carry momentum into the new pose.
    /// </summary>
    IEnumerator Reset(Rigidbody rigid, Vector3 targetPos, Quaternion targetRot)
    {
        float tempDrag = rigid.drag;
        float tempAngularDrag = rigid.angularDrag;

        rigid.drag = 9999f;
        rigid.angularDrag = 9999f;
        rigid.velocity = Vector3.zero;
        rigid.angularVelocity = Vector3.zero;

        yield return new WaitForFixedUpdate();

        rigid.transform.position = targetPos;
        rigid.transform.rotation = targetRot;

        yield return new WaitForFixedUpdate();

        rigid.drag = tempDrag;
        rigid.angularDrag = tempAngularDrag;
    }
}
