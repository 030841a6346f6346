/*
 * Log severity levels stored in a byte, with values rising from All up to None.
 */
namespace BestHTTP.Logger
{
    using System;

    public enum Loglevels : byte
    {
        All,

        Information,

        Warning,

        Error,

        Exception,

        None
    }
}
