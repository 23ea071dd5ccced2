/*
 * Each time the object is enabled, invokes every non-null UnityEvent in eventList in array order.
 */
using UnityEngine;
using UnityEngine.Events;

public class CallUnityActions : MonoBehaviour
{
    public UnityEvent[] eventList;

    void OnEnable()
    {
        if (eventList != null && eventList.Length > 0)
        {
            foreach (var item in eventList)
            {
                if (item != null)
                    item.Invoke();
            }
        }
    }

}
