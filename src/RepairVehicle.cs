using UnityEngine;

/* this class is created for a 'BoxCollider' component */
[RequireComponent(typeof(BoxCollider))]
public class RepairVehicle : MonoBehaviour
{
    /* used to store a reference to the car that repair station is setting back on track */
    private RCC_CarControllerV3 targetVehicle;

    /* collider functions run only if the trigger collider is overlaping with 
     * other colliders. 
     * OnTriggerEnter is called for the first time when another collider overlaps with a 
     * trigger collider.
     * */
    private void OnTriggerEnter(Collider collider)
    {
        /* if the target is not repaired and the player's car entered */
        if (targetVehicle == null && collider.CompareTag(Constants.PLAYER_TAG))
            /* store a reference for the gameobject */
            targetVehicle = collider.gameObject.GetComponentInParent<RCC_CarControllerV3>();

        /* if the colliding object is the target */
        if (targetVehicle && collider.CompareTag(Constants.PLAYER_TAG)){
            // The ad is requested before the repair, on every entry of a Player-tagged collider
            // while a car controller is cached.
            ShowAd();
            /* fix the vehicle */
            RCC_Customization.Repair(targetVehicle);
        }
    }

    private void ShowAd()
    {
        Ads.Instance.ShowInvoluntaryVideo();
    }

}
