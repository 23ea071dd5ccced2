using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Spine.Unity;

/// <summary>
/// An empty component. The class name differs from its file name, EditoDuplicateChecker.
/// </summary>
public class EditoValidateLevelDuplicates : MonoBehaviour {
}
