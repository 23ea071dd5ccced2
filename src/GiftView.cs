/*
 * Declares a MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class GiftView : MonoBehaviour
{

    void Start ()
    {
		
	}
	
	void Update ()
    {
		
	}
}
