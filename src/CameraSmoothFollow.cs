using UnityEngine;

/// <summary>
/// Keeps the camera behind and above its target, easing toward that place each frame.
/// </summary>
public class CameraSmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 6;
    public float height = 3;
    const float damping = 5;

    void LateUpdate()
    {
        if (!target)
            return;
        Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
        transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
    }
}
