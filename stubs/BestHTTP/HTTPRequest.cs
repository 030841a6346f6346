// Stand-in for BestHTTP's HTTPRequest/HTTPResponse: real requests through System.Net.Http, callbacks on the frame loop.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
	/// <summary>
	/// This stub has only GET and POST; BestHTTP's HTTPMethods also has Head, Put, Delete, Patch
	/// and others.
	/// </summary>
	public enum HTTPMethods { Get, Post }

	public class HTTPRequest
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
		readonly Action<HTTPRequest, HTTPResponse> callback;
		readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
		public Uri Uri { get; private set; }
		public HTTPMethods MethodType { get; set; }
		public byte[] RawData { get; set; }
		public Exception Exception { get; private set; }

		public HTTPRequest(Uri uri, Action<HTTPRequest, HTTPResponse> callback) : this(uri, HTTPMethods.Get, callback) { }

		public HTTPRequest(Uri uri, HTTPMethods methodType, Action<HTTPRequest, HTTPResponse> callback)
		{
			Uri = uri;
			MethodType = methodType;
			this.callback = callback;
		}

		public void AddHeader(string name, string value) { headers.Add(new KeyValuePair<string, string>(name, value)); }

		public HTTPRequest Send()
		{
			StandIn runner = StandIn.Runner;
			HttpRequestMessage msg = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), WWW.Redirect(Uri.AbsoluteUri));
			if (RawData != null) msg.Content = new ByteArrayContent(RawData);
			foreach (KeyValuePair<string, string> h in headers)
			{
				if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value) && msg.Content != null)
				{
					msg.Content.Headers.Remove(h.Key);
					msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			}
			Task.Run(async () =>
			{
				HTTPResponse r = null;
				try
				{
					using (HttpResponseMessage resp = await client.SendAsync(msg))
						r = new HTTPResponse((int)resp.StatusCode, resp.ReasonPhrase, await resp.Content.ReadAsByteArrayAsync());
				}
				catch (Exception e) { Exception = e; }
				runner.Add(() =>
				{
					if (r == null) Debug.Log("HTTPRequest failed: " + Uri + " " + Exception.Message);
					if (callback != null) callback(this, r);
				});
			});
			return this;
		}
	}

	public class HTTPResponse
	{
		public int StatusCode { get; private set; }
		public string Message { get; private set; }
		public byte[] Data { get; private set; }
		public bool IsSuccess { get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; } }
		public string DataAsText { get { return Data == null ? null : Encoding.UTF8.GetString(Data); } }

		public Texture2D DataAsTexture2D
		{
			get
			{
				Texture2D t = new Texture2D(0, 0);
				t.LoadImage(Data);
				return t;
			}
		}

		public HTTPResponse(int statusCode, string message, byte[] data)
		{
			StatusCode = statusCode;
			Message = message;
			Data = data;
		}
	}
}
