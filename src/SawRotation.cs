using UnityEngine;

public class SawRotation : MonoBehaviour
{
    public int rotationSpeed;
    private float currentAngle;
    private Rigidbody2D cahedRigidbody;

    void Awake()
    {
        cahedRigidbody = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        currentAngle += rotationSpeed * Time.deltaTime;
        // Wrapped to keep the angle small. MoveRotation lets physics see the turn.
        currentAngle %= 360f;
        cahedRigidbody.MoveRotation(currentAngle);
    }
}
