/*
 * Start and OnGUI have empty bodies, so attaching this does nothing.
 */
using WelrinorConsole;
using UnityEngine;

public class DebugConsoleManager : MonoBehaviour
{
    void Start()
    {
    }
    void OnGUI()
    {
    }
}
