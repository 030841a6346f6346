/*
 * Callback signatures around an HTTP request: a hook before headers are sent, a bool-returning
 * hook before a redirect is followed, download and upload progress as long counts, header
 * enumeration and request completion. It also has an internal hook for recycled connections and
 * the causes of a retry.
 */
using System;
using System.Collections.Generic;

using BestHTTP.Authentication;
using BestHTTP.Caching;
using BestHTTP.Connections;
using BestHTTP.Connections.Intenral;
using BestHTTP.Cookies;
using BestHTTP.Extensions;
using BestHTTP.HostSetting;
using BestHTTP.Logger;
using BestHTTP.PlatformSupport.Memory;
using BestHTTP.PlatformSupport.TcpClient;

namespace BestHTTP
{
    internal delegate void HTTPConnectionRecycledDelegate(ConnectionBase conn);

    public delegate void OnBeforeHeaderSendDelegate(HTTPRequest req);

    public delegate bool OnBeforeRedirectionDelegate(HTTPRequest originalRequest, HTTPResponse response, Uri redirectUri);

    public delegate void OnDownloadProgressDelegate(HTTPRequest originalRequest, long downloaded, long downloadLength);

    public delegate void OnHeaderEnumerationDelegate(string header, List<string> values);

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public delegate void OnUploadProgressDelegate(HTTPRequest originalRequest, long uploaded, long uploadLength);

    /// <summary>
    /// None is the zero value, so an unset field of this type reads as None.
    /// </summary>
    internal enum RetryCauses
    {
        None,
        Reconnect,
        Authenticate,
        ProxyAuthenticate
    }
}
