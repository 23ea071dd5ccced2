using UnityEngine;

public class DragonImageBlinker : ResourceImageBlinker
{
    public EnemyTheme me;

    /// <summary>
    /// folderPath must be set before base.OnEnable, which loads the images from that
    /// folder.
    /// </summary>
    void OnEnable()
    {
        folderPath = GetPath();
        base.OnEnable();
    }

    private string GetPath()
    {
        // Resource folder layout: Dragons/<theme>/Images/Idle/.
        return "Dragons/" + me.ToString() + "/Images/Idle/";
    }
}
