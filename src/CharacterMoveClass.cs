using UnityEngine;

/// <summary>
/// Walks the passenger forward while enabled; LookAtTarget on the same passenger turns it to the
/// "character park" point.
/// </summary>
public class CharacterMoveClass : MonoBehaviour
{
    public float speed = 2f;

    void Update()
    {
        // Scaled by frame time, so speed is in units per second.
        transform.position = transform.position + transform.forward * speed * Time.deltaTime;
    }
}
