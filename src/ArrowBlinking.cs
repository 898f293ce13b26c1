using UnityEngine;

/// <summary>
/// Blinks the arrow's SpriteRenderer while this script is enabled.
/// </summary>
public class ArrowBlinking : MonoBehaviour {

    const float blinkTime = 0.25f;
    float timer;

    void Update () {
        timer += Time.deltaTime;
        if (timer >= blinkTime)
        {
            timer = 0;
            GetComponent<SpriteRenderer>().enabled = !GetComponent<SpriteRenderer>().enabled;
        }
    }
}
