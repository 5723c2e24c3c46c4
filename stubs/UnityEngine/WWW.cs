// Stand-in for the engine: WWW, a web request. It makes a real HTTP GET in the background; a
// coroutine that yields it waits until it is done. WWW.baseAddress (stand-in only, from the
// environment variable WWW_BASE_URL) can point every request at a server on this machine: the
// request then goes to that scheme, host and port, keeping the URL's path and query.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine {

	public class WWW : CustomYieldInstruction {

		public static string baseAddress = Environment.GetEnvironmentVariable ("WWW_BASE_URL");

		private static readonly HttpClient client = new HttpClient ();

		private readonly Task<string> request;

		public WWW (string url) {
			request = client.GetStringAsync (Redirect (url));
		}

		public bool isDone { get { return request.IsCompleted; } }

		// The body received; empty while loading or when the request failed.
		public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }

		// Why the request failed (an error status or no connection); null while loading or on success.
		public string error { get { return request.IsCanceled ? "Request timed out" : request.IsFaulted ? request.Exception.GetBaseException ().Message : null; } }

		public override bool keepWaiting { get { return !isDone; } }

		// The address actually asked: the URL itself, or its path and query on baseAddress.
		private static string Redirect (string url) {
			Uri original;
			Uri target;
			if (string.IsNullOrEmpty (baseAddress) || !Uri.TryCreate (url, UriKind.Absolute, out original) || !Uri.TryCreate (baseAddress, UriKind.Absolute, out target))
				return url;
			return target.GetLeftPart (UriPartial.Authority) + original.PathAndQuery;
		}
	}
}
