using System;

namespace Welrinor.Mogas.API
{
    /// <summary>
    /// A scheduled tournament; the dates are UTC.
    /// </summary>
    public class ActiveTourneyInfo
    {
        public string TourneyId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
