using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine world in its own save folder for each test.</summary>
public abstract class World : IDisposable
{
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    /// <summary>The game's static fields as their type initializers left them (a type initializer cannot be run again).</summary>
    private static readonly List<KeyValuePair<FieldInfo, object>> InitialStatics = new List<KeyValuePair<FieldInfo, object>>();

    static World()
    {
        foreach (Type type in typeof(Loader).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    InitialStatics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
                }
            }
        }
    }

    protected World()
    {
        Host.Reset(SaveDir);
        // A new process starts with the game's statics at their initial values; so does each test.
        foreach (var initial in InitialStatics)
        {
            initial.Key.SetValue(null, initial.Value);
        }
    }

    /// <summary>Starts the game as the example does and runs it to the menu.</summary>
    protected StringWriter StartGame(SystemLanguage language = SystemLanguage.English)
    {
        var output = new StringWriter();
        GameHost.Start(SaveDir, output, language);
        return output;
    }

    public void Dispose()
    {
        Host.Reset(SaveDir);
        try
        {
            Directory.Delete(SaveDir, true);
        }
        catch (IOException)
        {
        }
    }
}
