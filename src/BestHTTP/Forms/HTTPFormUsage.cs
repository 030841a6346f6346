namespace BestHTTP.Forms
{
    /// <summary>
    /// Ways to encode a request's form data; Automatic is the zero default.
    /// </summary>
    public enum HTTPFormUsage
    {
        Automatic,

        UrlEncoded,

        Multipart,
        
        RawJSon,

        Unity
    }
}
