/*
 * Writes FromText's integer plus one into ToText, so 4 becomes 5. Reading 0 writes 1 and sets
 * StopCopy, after which ChangeNow blanks ToText until the next enable.
 */
using UnityEngine;
using Google2u;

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
        // Awake runs before OnEnable, so on the first activation this "9" replaces what Awake
        // wrote.
        ToText.Set("9");
    }

    public void ChangeNow()
    {
        int number = int.Parse(FromText.Get());
        if(!StopCopy) {
            if (number == 0) {
                StopCopy = true;
            }            
            number++;
            ToText.Set(number+"");
        }
        else
        {
            ToText.Set("");
        }
    }

}
