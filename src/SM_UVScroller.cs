/*
 * Scrolls the texture on one material slot by building up offsets of deltaTime times speed per
 * axis. With the defaults the texture moves half its height per second vertically and does not
 * move horizontally.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
[System.Serializable]
public class SM_UVScroller : MonoBehaviour
{
    public int targetMaterialSlot;

    public float speedY;

    public float speedX;

    private float timeWentX;

    private float timeWentY;

    public SM_UVScroller()
    {
        speedY = 0.5f;
    }

    // Use this for initialization
    public virtual void Start()
    {
    }

    // Update is called once per frame
    public virtual void Update()
    {
        timeWentY += Time.deltaTime * speedY;
        timeWentX += Time.deltaTime * speedX;
        GetComponent<Renderer>().materials[targetMaterialSlot].SetTextureOffset("_MainTex", new Vector2(timeWentX, timeWentY));
    }
}
