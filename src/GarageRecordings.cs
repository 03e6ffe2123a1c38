/*
 * Shows each of the first nine cars alone for one second, in array order, hides the record button
 * for three seconds, then runs the same sequence again and brings the button back. StartRecording
 * runs Timelapse as a coroutine on this object, so the whole sequence is spread across frames
 * rather than blocking. The cars array needs at least nine entries, or the coroutine throws at the
 * first missing index. At the end, the ninth car stays visible.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GarageRecordings : MonoBehaviour
{
    public Car[] cars;
    public GameObject recButton;
    /// <summary>
    /// Each call starts its own coroutine, so calling this again during a run makes two sequences
    /// toggle the same cars at once.
    /// </summary>
    public void StartRecording()
    {
        StartCoroutine(Timelapse());
    }

    public IEnumerator Timelapse()
    {
        cars[0].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[0].gameObject.SetActive(false);

        cars[1].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[1].gameObject.SetActive(false);

        cars[2].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[2].gameObject.SetActive(false);

        cars[3].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[3].gameObject.SetActive(false);

        cars[4].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[4].gameObject.SetActive(false);

        cars[5].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[5].gameObject.SetActive(false);

        cars[6].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[6].gameObject.SetActive(false);

        cars[7].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[7].gameObject.SetActive(false);

        cars[8].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[8].gameObject.SetActive(false);

        // No car from the array is active during this three-second gap, and the record button is
        // hidden too.
        recButton.SetActive(false);
        yield return new WaitForSeconds(3f);

        cars[0].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[0].gameObject.SetActive(false);

        cars[1].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[1].gameObject.SetActive(false);

        cars[2].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[2].gameObject.SetActive(false);

        cars[3].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[3].gameObject.SetActive(false);

        cars[4].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[4].gameObject.SetActive(false);

        cars[5].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[5].gameObject.SetActive(false);

        cars[6].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[6].gameObject.SetActive(false);

        cars[7].gameObject.SetActive(true);
        yield return new WaitForSeconds(1f);
        cars[7].gameObject.SetActive(false);

        // Unlike the earlier steps, this car is never deactivated; the two-second wait is followed
        // by the button returning, so the sequence ends with this car visible.
        cars[8].gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);

        recButton.SetActive(true);

        Debug.Log("DONE");
    }
}
