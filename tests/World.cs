using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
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
        Statics.Restore();
    }

    /// <summary>Starts the game as the example does and runs it to the menu.</summary>
    protected StringWriter StartGame(SystemLanguage language = SystemLanguage.English)
    {
        var output = new StringWriter();
        GameHost.Start(SaveDir, output, language);
        return output;
    }

    /// <summary>
    /// A new process starts with the game's statics at their initial values; so does each test: the values of the game's
    /// and the packages' statics are taken once, before any test runs game code, and put back before each test
    /// (collections with their first contents). The engine's own are reset by Host.Reset.
    /// </summary>
    private static class Statics
    {
        private static List<(FieldInfo field, object value, object contents)> initial;

        public static void Restore()
        {
            if (initial == null)
            {
                initial = typeof(Loader).Assembly.GetTypes()
                    .Concat(typeof(LeanTween).Assembly.GetTypes().Where(type => type.Namespace == null || !type.Namespace.StartsWith("UnityEngine")))
                    .Where(type => !type.ContainsGenericParameters)
                    .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    .Where(field => !field.IsLiteral)
                    .Select(field => { object value = field.GetValue(null); return (field, value, Copy(value)); }).ToList();
                return;
            }
            foreach (var (field, value, contents) in initial)
            {
                if (!field.IsInitOnly)
                {
                    field.SetValue(null, value);
                }
                if (value is Array array)
                {
                    Array.Copy((Array)contents, array, array.Length);
                }
                else if (value is IDictionary dictionary)
                {
                    dictionary.Clear();
                    foreach (DictionaryEntry entry in (IList)contents)
                    {
                        dictionary.Add(entry.Key, entry.Value);
                    }
                }
                else if (value is IList list)
                {
                    list.Clear();
                    foreach (object item in (IList)contents)
                    {
                        list.Add(item);
                    }
                }
            }
        }

        private static object Copy(object value)
        {
            if (value is Array array)
            {
                return array.Clone();
            }
            if (value is IDictionary dictionary)
            {
                var entries = new ArrayList();
                foreach (DictionaryEntry entry in dictionary)
                {
                    entries.Add(entry);
                }
                return entries;
            }
            return value is IList list ? new ArrayList(list) : null;
        }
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
