using System;
using System.IO;
using System.Reflection;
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
        // A new process starts with the game's statics at their initial values; so does each test. Statics whose initial
        // value is the default (false, 0, null) have no line in the type initializer, so all are cleared first; the
        // initializers are then run by a direct call, as reflection's Invoke no longer runs one twice.
        Type[] types = Array.FindAll(typeof(Loader).Assembly.GetTypes(), type => !type.ContainsGenericParameters);
        foreach (Type type in types)
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
                }
            }
        }
        foreach (Type type in types)
        {
            if (type.TypeInitializer != null)
            {
                var initializer = new DynamicMethod("init", null, Type.EmptyTypes, type.Module, true);
                ILGenerator il = initializer.GetILGenerator();
                il.Emit(OpCodes.Call, type.TypeInitializer);
                il.Emit(OpCodes.Ret);
                ((Action)initializer.CreateDelegate(typeof(Action)))();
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
