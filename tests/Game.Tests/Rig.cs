// The objects that the in-process tests build as a designer would, and the process-wide state cleared between tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

static class Rig
{
    // Exceptions and errors that the engine caught and logged in the scripts' messages.
    public static readonly List<string> Errors = new List<string>();
    static string _prefsFile;

    // A fresh world and save file; the project's lazy singletons and run-once flags cleared; the
    // Resources that UserData loads, with no dragons.
    public static void Fresh()
    {
        Host.Reset();
        Errors.Clear();
        Application.RegisterLogCallback((text, stack, type) => { if (type == LogType.Exception || type == LogType.Error) Errors.Add(text + " " + stack); });
        if (_prefsFile != null) File.Delete(_prefsFile);
        _prefsFile = Path.GetTempFileName();
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", _prefsFile);
        SetStatic(typeof(UserData), "_instance", null);
        SetStatic(typeof(UserData), "_isQuitting", false);
        SetStatic(typeof(DropFactory), "_instance", null);
        SetStatic(typeof(DropFactory), "_dropsInit", false);
        SetStatic(typeof(FamiliarHolder), "_dragonColors", null);
        GameDelta.ForcePause(false);

        GameObject key = Host.CreatePrefab("ItemUserData");
        key.AddComponent<TextMesh>().text = "test-key";
        Host.RegisterResource("ItemUserData", key);
        Host.RegisterResource("AllDrops", Host.CreatePrefab("AllDrops").AddComponent<Drop_Holder>().gameObject);
        Dragons();
    }

    // The FamiliarHolder resource; UserData loads it when first used.
    public static void Dragons(params PlayerFamiliar[] dragons)
    {
        FamiliarHolder holder = Host.CreatePrefab("FamiliarHolder").AddComponent<FamiliarHolder>();
        Host.SetField(holder, "_familiars", dragons);
        Host.RegisterResource("FamiliarHolder", holder.gameObject);
    }

    static void SetStatic(Type type, string field, object value)
    {
        type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
    }
}
