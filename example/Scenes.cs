// The scenes and prefabs, built as a designer would in the Unity editor: the project's own classes with their serialized fields set, and blank art.
using System;
using UnityEngine;

public static partial class Scenes
{
    public static void Register()
    {
        foreach (Levels level in Enum.GetValues(typeof(Levels)))
        {
            Host.RegisterScene(level.ToString(), () => { });
        }
    }
}
