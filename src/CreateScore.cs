/*
 * A serializable component whose constructor, Start and SendScore all have empty bodies, so
 * attaching it changes nothing.
 */
using UnityEngine;
using System;
using GameSparks.Api.Requests;
using UnityEngine.UI;
using GameSparks.Api.Responses;
using GameSparks.Core;
using GameSparks.Api.Messages;
[System.Serializable]
public class CreateScore : MonoBehaviour
{

    public CreateScore()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void SendScore()
    {
    }
}
