/*
 * Declares an empty MonoBehaviour with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Welrinor;
public class BugFixerText : MonoBehaviour
{

}
