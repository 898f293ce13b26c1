/*
 * Gives the Animation component's default clip a random playback speed once at start, between 0.7
 * and 1.5 with the defaults.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
[System.Serializable]
public class SM_animSpeedRandomizer : MonoBehaviour
{
    public float minSpeed;

    public float maxSpeed;

    public SM_animSpeedRandomizer()
    {
        minSpeed = 0.7f;
        maxSpeed = 1.5f;
    }

    // Use this for initialization
    public virtual void Start()
    {
        GetComponent<Animation>()[GetComponent<Animation>().clip.name].speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
    }
}
