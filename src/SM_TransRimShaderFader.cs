/*
 * Each frame, lowers the renderer's _AllPower material value linearly from startStr. The rate is
 * speed times startStr, so the value reaches zero after 1/speed seconds, a third of a second with
 * the defaults.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
[System.Serializable]
public class SM_TransRimShaderFader : MonoBehaviour
{
    public float startStr;

    public float speed;

    private float timeGoes;

    private float currStr;

    public SM_TransRimShaderFader()
    {
        startStr = 2;
        speed = 3;
    }

    public virtual void Update()
    {
        timeGoes += Time.deltaTime * speed * startStr;
        currStr = startStr - timeGoes;
        GetComponent<Renderer>().material.SetFloat("_AllPower", currStr);
    }
}
