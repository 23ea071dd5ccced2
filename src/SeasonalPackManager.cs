using System;
using Welrinor;

/// <summary>
/// Knows the seasonal events: the Christmas season runs from 15 December to 6 January on the
/// device's (unbiased) clock.
/// </summary>
public class SeasonalPackManager : WelrinorSingleton<SeasonalPackManager>
{
    public enum PackType
    {
        Christmas
    }

    public bool IsChristmas
    {
        get
        {
            DateTime now = UnbiasedTime.Instance.Now();
            return (now.Month == 12 && now.Day >= 15) || (now.Month == 1 && now.Day <= 6);
        }
    }
}
