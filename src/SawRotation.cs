using UnityEngine;

public class SawRotation : MonoBehaviour
{
    public int rotationSpeed;
    private float currentAngle;
    private Rigidbody2D cachedRigidbody;

    void Awake()
    {
        cachedRigidbody = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        currentAngle += rotationSpeed * Time.deltaTime;
        // Wrapped to keep the angle small. MoveRotation lets physics see the turn;
        // it is driven by the shortest step, so the wrap does not turn the body back.
        currentAngle %= 360f;
        cachedRigidbody.MoveRotation(cachedRigidbody.rotation + Mathf.DeltaAngle(cachedRigidbody.rotation, currentAngle));
    }
}
