using UnityEngine;
using Google2u;

/// <summary>
/// Copies FromText into ToText plus one. After FromText reads 0 it shows "1" once, then blanks
/// until re-enabled.
/// </summary>
public class CopyText : MonoBehaviour
{

    public WelrinorText FromText;
    public WelrinorText ToText;
    bool StopCopy;
    void Awake()
    {
        ChangeNow();
    }

    void OnEnable()
    {
        StopCopy = false;
        ToText.Set("9");
    }

    public void ChangeNow()
    {
        // int.Parse throws if FromText does not hold a whole number.
        int Int = int.Parse(FromText.Get());
        if(!StopCopy) {
            if (Int == 0) {
                StopCopy = true;
            }            
            Int++;
            ToText.Set(Int+"");
        }
        else
        {
            ToText.Set("");
        }
    }

}
