/*
 * At Start, activates exactly one of the two panels, based on IsTourneyEnable read once.
 */
using Welrinor.Mogas.API;
using UnityEngine;

public class TourneyToggle : MonoBehaviour {
    public GameObject PanelWithTourney;
    public GameObject PanelWithOutTourney;


    void Start()
    {
        PanelWithTourney.gameObject.SetActive(MogasTourneyManager.Instance.IsTourneyEnable);
        PanelWithOutTourney.gameObject.SetActive(!MogasTourneyManager.Instance.IsTourneyEnable);
    }
}
