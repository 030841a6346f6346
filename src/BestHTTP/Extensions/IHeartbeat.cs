using System;

namespace BestHTTP.Extensions
{
    #region Interfaces

    /// <summary>
    /// dif arrives as a TimeSpan; use TotalSeconds for fractional seconds.
    /// </summary>
    public interface IHeartbeat
    {
        /// <summary>
        /// This will be called by the Intance each known frame.
        /// </summary>
        void OnHeartbeatUpdate(TimeSpan dif);
    }

    #endregion
}
