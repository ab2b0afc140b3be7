/*
 * Moves movingObject through the points array in order at moveSpeed units per second, looping back
 * to the first point after the last.
 */
using UnityEngine;

public class MovingObject : MonoBehaviour
{
    public GameObject movingObject;
    public float moveSpeed;

    public Transform currentPoint;
    public Transform[] points;

    public int pointSelection;

    private void Start()
    {
        currentPoint = points[pointSelection];
    }

    private void Update()
    {
        movingObject.transform.position =
            Vector3.MoveTowards(movingObject.transform.position, currentPoint.position, Time.deltaTime * moveSpeed);

        // MoveTowards never overshoots, so the target is reached exactly. With 3 points and a
        // start of 0, successive arrivals move the index to 1, 2, 0.
        if (movingObject.transform.position == currentPoint.position)
        {
            pointSelection++;

            if (pointSelection == points.Length)
                pointSelection = 0;

            currentPoint = points[pointSelection];
        }
    }
}
