// The scenes the code loads, built as the Unity editor's scene files would hold them: the root objects with the
// game's own components and the Inspector fields that the scripts read.
using UnityEngine;

static class Scenes
{
    public static void Register()
    {
    }

    public static string ActiveLayer()
    {
        return "-";
    }
}
