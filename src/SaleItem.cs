using UnityEngine;
using Welrinor;

/// <summary>
/// The sale hanger on an in-app item: shows "+N%" and hides itself when there is no bonus.
/// </summary>
public class SaleItem : MonoBehaviour
{
    public WelrinorText percentText;

    public void SetSale(int percent)
    {
        percentText.Set("+" + percent + "%");
        gameObject.SetActive(percent > 0);
    }
}
