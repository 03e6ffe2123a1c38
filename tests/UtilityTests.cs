/*
 * Tests small helpers one at a time: garage recording, alpha click mask, event-system check,
 * forced reset, camera refocus, target follower, brake-zone gizmos, animation event and wheel
 * lookup. Each test builds only the objects it needs with scene.Add, plays the scene and drives
 * time or calls the helper directly.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Utility;
using Xunit;

public class UtilityTests : GameTest
{
    [Fact]
    public void GarageRecordingShowsTheNineCarsInTurnTwiceWithTheRecordButtonHiddenBetween()
    {
        var recording = scene.Add<GarageRecordings>("Recordings");
        recording.cars = Enumerable.Range(0, 9).Select(i => scene.Add<Car>("Car" + i, null, false)).ToArray();
        recording.recButton = CityScene.Child("Record", scene.root.transform);
        scene.Play();
        recording.StartRecording();
        var seen = new System.Collections.Generic.List<string>();
        // 250 steps of 0.1 s cover 25 s. Only changes of state are recorded, so each car shown
        // appears once per pass.
        for (int i = 0; i < 250; i++)
        {
            var state = string.Join("+", recording.cars.Where(c => c.gameObject.activeSelf).Select(c => c.name)) + (recording.recButton.activeSelf ? "" : " hidden");
            if (seen.LastOrDefault() != state) seen.Add(state);
            EngineLoop.Step(0.1f);
        }
        var pass = Enumerable.Range(0, 9).Select(i => "Car" + i).ToArray();
        // This records one pass Car0 to Car8 with the button shown, then no car with the button
        // hidden, then a second pass with it hidden. It ends on Car8 with the button back.
        Assert.Equal(pass.Concat(new[] { " hidden" }).Concat(pass.Select(c => c + " hidden")).Append("Car8"), seen);
    }

    [Fact]
    public void ClicksOnTransparentPartsOfTheButtonSpritePassThrough()
    {
        var texture = new Texture2D(2, 1);
        // The left pixel keeps Color's default of zero alpha; only the right one is opaque white.
        texture.SetPixel(1, 0, Color.white);
        var image = scene.Add<Image>("Button");
        image.sprite = Sprite.Create(texture, new Rect(0, 0, 2, 1), new Vector2(0.5f, 0.5f));
        image.gameObject.AddComponent<RectTransform>().rect = new Rect(-50, -50, 100, 100);
        image.transform.position = new Vector3(200, 200, 0);
        var mask = image.gameObject.AddComponent<AlphaButtonClickMask>();
        scene.Play();

        // The rect spans 100 px around the centre at x 200. x 160 lies over the left, transparent
        // half and x 240 over the right, white half.
        Assert.False(mask.IsRaycastLocationValid(new Vector2(160, 200), null));
        Assert.True(mask.IsRaycastLocationValid(new Vector2(240, 200), null));
    }

    [Fact]
    public void ASceneWithoutAnEventSystemGetsOne()
    {
        scene.Add<EventSystemChecker>("Checker");
        scene.Play();
        Assert.True(Object.FindObjectOfType<EventSystem>().GetComponent<StandaloneInputModule>().forceModuleActive);
        scene.Add<EventSystemChecker>("Second");
        // A checker added after one event system exists does not create a second.
        Assert.Single(Object.FindObjectsOfType<EventSystem>());
    }

    [Fact]
    public void TheResetObjectButtonReloadsTheScene()
    {
        scene.Add<ForcedReset>("Reset");
        scene.Play();
        var city = scene.cityInit;
        EngineLoop.Step();
        Assert.True(city);
        CrossPlatformInputManager.SetButtonDown("ResetObject");
        EngineLoop.Step();
        // The reset button reloads the scene by name, so the old city start object is destroyed
        // and the active scene is still City.
        Assert.False(city);
        Assert.Equal("City", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheCameraLooksAtWhatLiesAheadOfItsParentAndKeepsItsRotationOnAMiss()
    {
        var parent = CityScene.Child("Parent", scene.root.transform).transform;
        var camera = scene.Add<Camera>("Camera", parent);
        camera.transform.position = new Vector3(0, 2, -5);
        var wall = scene.Add<BoxCollider>("Wall");
        (wall.transform.position, wall.size) = (new Vector3(0, 0, 30), new Vector3(10, 10, 1));
        scene.Play();
        var refocus = new CameraRefocus(camera, parent, new Vector3(0, 1, 0));
        refocus.GetFocusPoint();
        refocus.SetFocusPoint();
        // The wall is 1 thick and centred at z 30, so its near face is at z 29.5. The camera turns
        // toward that face at the offset's height of 1.
        Assert.Equal((new Vector3(0, 1, 29.5f) - camera.transform.position).normalized, camera.transform.forward);

        // Turned 180 degrees, the parent faces away from the wall, the ray hits nothing and the
        // rotation is left as it was.
        parent.rotation = Quaternion.Euler(0, 180, 0);
        var before = camera.transform.rotation;
        refocus.GetFocusPoint();
        refocus.SetFocusPoint();
        Assert.Equal(before, camera.transform.rotation);
    }

    [Fact]
    public void TheFollowerStaysAboveItsTarget()
    {
        var follower = scene.Add<FollowTarget>("Follower");
        follower.target = CityScene.Child("Target", scene.root.transform).transform;
        scene.Play();
        follower.target.position = new Vector3(3, 1, 4);
        EngineLoop.Step();
        // The follower keeps 7.5 above its target: y 1 becomes 8.5 after one step.
        Assert.Equal(new Vector3(3, 8.5f, 4), follower.transform.position);
    }

    [Fact]
    public void EachBrakeZoneIsDrawnAsARedCubeOfItsColliderSize()
    {
        var container = scene.Add<RCC_AIBrakeZonesContainer>("BrakeZones");
        var zone = scene.Add<BoxCollider>("Zone", container.transform);
        zone.gameObject.AddComponent<RCC_AIBrakeZone>();
        (zone.size, zone.transform.position, zone.transform.rotation) = (new Vector3(4, 2, 8), new Vector3(10, 0, 0), Quaternion.Euler(0, 90, 0));
        container.brakeZones.Add(zone.transform);
        scene.Play();
        EngineLoop.DrawGizmos();

        var cube = Gizmos.cubes.Single();
        // The cube uses the zone's world matrix, so the size is passed unchanged and the centre is
        // zero. The colour is red at a quarter alpha.
        Assert.Equal((zone.transform.localToWorldMatrix, new Color(1, 0, 0, .25f), Vector3.zero, zone.size), cube);
    }

    [Fact]
    public void TheAnimationEventRaisesOnTriggered()
    {
        var animationEvent = scene.Add<AnimationEvent>("Animated");
        int raised = 0;
        animationEvent.OnTriggered += () => raised++;
        scene.Play();
        // SendMessage calls the method by name, and each call raises OnTriggered once.
        animationEvent.gameObject.SendMessage("TriggerAnimationEvent");
        Assert.Equal(1, raised);
    }

    [Fact]
    public void WheelsAreFoundByIdAndByIndex()
    {
        // Wheel ids 4 and 9 sit at indexes 0 and 1, and 5 is not an id, so lookups by id 5 must
        // miss.
        var wheels = new[] { 4, 9 }.Select(id => ScriptableObject.CreateInstance<WheelBase>()).ToArray();
        (wheels[0].wheelId, wheels[0].prefab, wheels[1].wheelId, wheels[1].prefab) = (4, new GameObject("A"), 9, new GameObject("B"));
        CityScene.Set(scene.wheelsInventory, "wheels", wheels);
        var wheel = ScriptableObject.CreateInstance<CarWheel>();
        wheel.wheelBase = wheels[1];
        scene.Play();
        var inventory = WheelsInventory.Instance;

        Assert.Equal((wheels[1].prefab, null, wheels[0].prefab), (inventory.GetWheelsById(9), inventory.GetWheelsById(5), inventory.GetWheelsByIndex(0)));
        // A CarWheel reports the id of the wheel base it was given, here 9.
        Assert.Equal((1, 0, 2, 9), (inventory.GetWheelsIndex(9), inventory.GetWheelsIndex(5), inventory.GetWheelsCount(), wheel.GetWheelId()));
    }
}
