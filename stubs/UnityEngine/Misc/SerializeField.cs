// Stand-in for Unity's SerializeField attribute: marks a private field as saved with the scene or prefab.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
