using UnityEngine;
using UnityEngine.UI;
using Welrinor;
using Spine.Unity;

/// <summary>
/// An empty component.
/// </summary>
public class EditoValidateLevelDuplicates : MonoBehaviour {
}
