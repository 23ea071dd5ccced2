/*
 * Declares an empty singleton type with no members of its own.
 */
using Welrinor;
using UnityEngine;

public class CrashReporter : WelrinorSingleton<CrashReporter>
{
}
