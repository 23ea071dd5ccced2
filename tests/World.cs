using System;
using System.IO;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine world in its own save folder for each test.</summary>
public abstract class World : IDisposable
{
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected World()
    {
        Host.Reset(SaveDir);
        // A new process starts with the game's statics at their initial values; so does each test.
        foreach (Type type in typeof(Loader).Assembly.GetTypes())
        {
            if (type.TypeInitializer != null && !type.ContainsGenericParameters)
            {
                // Reflection runs a type initializer only once; a call from IL runs it again.
                var rerun = new DynamicMethod("Rerun", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = rerun.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                rerun.Invoke(null, null);
            }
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
