using Welrinor;

/// <summary>Stand-in for the device's local notifications: nothing is scheduled on this machine.</summary>
public class LocalNotifications : WelrinorSingleton<LocalNotifications>
{
}
