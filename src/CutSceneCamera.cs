using UnityEngine;

/// <summary>
/// Follow camera of the warm-up: it swings round to the target's facing at most RotationAngleDamping
/// degrees a second and stays behind it, height above it, looking the way it faces.
/// </summary>
public class CutSceneCamera : MonoBehaviour
{
    public Transform target;
    public float RotationAngleDamping = 180;
    public float height = 3;
    public float distance = 6;

    void LateUpdate()
    {
        if (target == null)
            return;
        float angle = Mathf.MoveTowardsAngle(transform.eulerAngles.y, target.eulerAngles.y, RotationAngleDamping * Time.deltaTime);
        Quaternion rotation = Quaternion.Euler(0, angle, 0);
        transform.position = target.position - rotation * Vector3.forward * distance + Vector3.up * height;
        transform.rotation = rotation;
    }
}
