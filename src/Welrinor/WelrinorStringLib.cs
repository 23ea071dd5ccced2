using System.Globalization;

namespace Welrinor
{
    public static class WelrinorStringLib
    {
        /// <summary>The number as text, with thousands separators when grouped (12,500).</summary>
        public static string getNumberString(int number, bool grouped = false)
        {
            return grouped ? number.ToString("#,0", CultureInfo.InvariantCulture) : number.ToString(CultureInfo.InvariantCulture);
        }
    }
}
