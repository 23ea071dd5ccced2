/*
 * A singleton component that adds no members of its own.
 */
using UnityEngine;
using Welrinor;

public class EditoThemeTester : WelrinorSingletonSafe<EditoThemeTester>
{

}
