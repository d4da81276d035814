using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The game state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new world for each test: the engine, the saved prefs and the scripts' static state.</summary>
public abstract class World
{
    // The static fields' values before any test ran.
    static readonly Dictionary<FieldInfo, object> initial = new[] { typeof(Constants), typeof(LMC), typeof(SwitchScreenScript), typeof(HealthManager), typeof(ServerCallHandler), typeof(Application) }
        .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(field => !field.IsLiteral && !field.IsInitOnly)
        .ToDictionary(field => field, field => field.GetValue(null));

    protected World()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        foreach (KeyValuePair<FieldInfo, object> field in initial)
            field.Key.SetValue(null, field.Value);
        Constants.CachedServerData_GangBO = new GangBO();
    }

    protected static void Logged(string line)
    {
        Assert.Contains(line, Debug.Logs);
    }

    protected static void NothingLoggedStartingWith(string prefix)
    {
        Assert.DoesNotContain(Debug.Logs, line => line.StartsWith(prefix));
    }
}
