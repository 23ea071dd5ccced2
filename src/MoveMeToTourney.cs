namespace AppConfig_
{
    /// <summary>
    /// Handed on by the map when the level marker starts to walk: that it began and how long the
    /// walk takes, for what moves along with it.
    /// </summary>
    public static class MoveMeToTourney
    {
        public static bool Beginanim;
        public static float TravelTime;
    }
}
