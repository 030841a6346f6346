/*
 * Callback shapes for futures: one takes the whole future, one an error, one a value.
 */
using System;

namespace BestHTTP.Futures
{
    public delegate void FutureCallback<T>(IFuture<T> future);

    public delegate void FutureErrorCallback(Exception error);

    public delegate void FutureValueCallback<T>(T value);
}
