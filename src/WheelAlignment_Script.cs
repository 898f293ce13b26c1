using UnityEngine;

/// <summary>
/// Spins a wheel model with the rpm of its wheel collider.
/// </summary>
public class WheelAlignment_Script : MonoBehaviour
{
    public WheelCollider CorrespondingCollider;

    void Update()
    {
        transform.Rotate(CorrespondingCollider.rpm / 60 * 360 * Time.deltaTime, 0, 0);
    }
}
