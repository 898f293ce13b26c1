// Stand-in for the phone's share sheet: prints what it would share.
using UnityEngine;

public static class SocialNetworks
{
    public static void ShareURL(string title, string url) => EngineHost.Print("[share] " + title + " " + url);
}
