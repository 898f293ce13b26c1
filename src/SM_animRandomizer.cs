/*
 * On start, plays one clip picked at random from animList, at a random speed between minSpeed and
 * maxSpeed, so several copies of the object do not move in step.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
[System.Serializable]
public class SM_animRandomizer : MonoBehaviour
{
    public AnimationClip[] animList;

    public AnimationClip actualAnim;

    public float minSpeed;

    public float maxSpeed;

    public SM_animRandomizer()
    {
        minSpeed = 0.7f;
        maxSpeed = 1.5f;
    }

    // Use this for initialization
    public virtual void Start()
    {
        // The integer Range excludes its upper bound, so every index from 0 to Length-1 can be
        // picked; an empty list fails here.
        actualAnim = animList[UnityEngine.Random.Range(0, animList.Length)];
        GetComponent<Animation>().Play(actualAnim.name);
        GetComponent<Animation>()[actualAnim.name].speed = UnityEngine.Random.Range(minSpeed, maxSpeed);
    }
}
