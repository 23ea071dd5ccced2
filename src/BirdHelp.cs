/*
 * Empty component, marked obsolete, with no members.
 */
using UnityEngine;

[System.Obsolete("is this being used?")]
public class BirdHelp : MonoBehaviour 
{
}
