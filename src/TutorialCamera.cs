/*
 * Puts the camera at startingPoint in Awake, then each frame eases it toward targetPoint until
 * within 0.01 units.
 */
using UnityEngine;

public class TutorialCamera : MonoBehaviour
{

    public Transform startingPoint;
    public Transform targetPoint;

    private float minDistance = 0.01f;

    private void Awake()
    {
        MoveToStartingPoint();
    }

    private void MoveToStartingPoint()
    {
        transform.position = startingPoint.position;
    }    

    private void Update()
    {
        if (Vector3.Distance(transform.position, targetPoint.position) > minDistance)
        {
            // At 60 fps each frame closes about 17% of the remaining gap.
            transform.position = Vector3.Lerp(transform.position, targetPoint.position, Time.deltaTime * 10f);
        }
    }
}
