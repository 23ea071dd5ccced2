/*
 * Empty component that is marked to run in edit mode.
 */
using UnityEngine;
using Welrinor;

[ExecuteInEditMode]
public class AutoAudio : MonoBehaviour
{
}
