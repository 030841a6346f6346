/*
 * A future's states: Pending, Processing, and the two outcomes Success and Error.
 */
namespace BestHTTP.Futures
{
    #region Enums

    public enum FutureState
    {
        Pending,
        Processing,
        Success,
        Error
    }
    
    #endregion
}
