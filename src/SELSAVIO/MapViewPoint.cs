using System;

namespace SELSAVIO
{
    /// <summary>
    /// A point of the map with a time limit, such as a fog tower.
    /// </summary>
    public class MapViewPoint
    {
        public int x;
        public int y;
        public int end_time;

        /// <summary>Seconds until end_time, never below 0.</summary>
        public int left_time
        {
            get { return Math.Max(end_time - Settings.ServerTime, 0); }
        }
    }
}
