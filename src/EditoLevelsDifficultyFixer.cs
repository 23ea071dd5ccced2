/*
 * Declares an empty component class flagged to run in edit mode.
 */
using Welrinor;
using UnityEngine;

[ExecuteInEditMode]
public class EditoLevelsDifficultyFixer : MonoBehaviour
{
}
