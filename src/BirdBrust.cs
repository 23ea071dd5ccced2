/*
 * Component whose only method, StartAgain, does nothing.
 */
using UnityEngine;
public class BirdBrust : MonoBehaviour 
{

	public void StartAgain()
	{
	}
}
