/*
 * Shows far, medium or near hint UI while the player's car stays in the trigger, chosen from its
 * distance to this object's position. When the car gets within itemFoundTriggerArea, the wheels
 * are marked found and saved, the collider is switched off and OnItemFound turns on wheelsFoundUI.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class HiddenItemArea : MonoBehaviour
{
    public WheelBase wheels;
    public GameObject wheelsFoundUI;

    [Range(0, 100)]
    [Header("Object detection")]
    public float farDistance;
    [Range(0, 100)]
    public float mediumDistance;
    [Range(0, 100)]
    public float closeDistance;
    [Range(0, 100)]
    public float itemFoundTriggerArea;

    [Header("Collider")]
    [Range(0, 100)]
    public float colliderHeight;

    public GameObject nearHintUI;
    public GameObject mediumHintUI;
    public GameObject farHintUI;

    public delegate void ItemFound();
    public event ItemFound OnItemFound;

    /// <summary>
    /// Last hint tier shown, so the UI objects are toggled only when the tier changes.
    /// </summary>
    private Distance distance;
    private bool wheelsFound = false;

    private void Awake()
    {
        OnItemFound += () => wheelsFoundUI.SetActive(true);
    }
    
    private void OnDestroy()
    {
        OnItemFound = null;
    }

    private void OnTriggerStay(Collider car)
    {
        if (car.tag != Constants.PLAYER_TAG || wheelsFound)
            return;

        float objectDistance = Vector3.Distance(car.transform.position, transform.position);

        /* show hint if close to object */
        if (distance != Distance.Far && objectDistance > mediumDistance && objectDistance < farDistance) {
            distance = Distance.Far;
            farHintUI.SetActive(true);
            mediumHintUI.SetActive(false);
            nearHintUI.SetActive(false);
        }
        else if (distance != Distance.Medium && objectDistance > closeDistance && objectDistance < mediumDistance) {
            distance = Distance.Medium;
            farHintUI.SetActive(false);
            mediumHintUI.SetActive(true);
            nearHintUI.SetActive(false);
        }
        else if (distance != Distance.Near && objectDistance < closeDistance) {
            distance = Distance.Near;
            farHintUI.SetActive(false);
            mediumHintUI.SetActive(false);
            nearHintUI.SetActive(true);
        }
        else if (objectDistance < itemFoundTriggerArea)
            HiddenItemFound();
    }

    private void OnTriggerExit(Collider car)
    {
        if (car.tag != Constants.PLAYER_TAG)
            return;

        // Resetting the tier lets the same hint show again on the next entry.
        distance = Distance.OutOfRange;
        HideHint();
    }

    private void HideHint()
    {
        nearHintUI.SetActive(false);
        mediumHintUI.SetActive(false);
        farHintUI.SetActive(false);
    }

    private void HiddenItemFound()
    {
        // Turning the trigger off stops further OnTriggerStay calls from it, so HiddenItemFound is
        // not reached again.
        GetComponent<BoxCollider>().enabled = false;

        SaveSystem.Instance.MarkWheelsAsFound(wheels.wheelId);
        SaveSystem.Instance.SaveSettings();

        /* if delegate has any subscribers */
        if (OnItemFound != null) {
            /* event to notify found wheel ui */
            OnItemFound.Invoke();
        }
    }
}
