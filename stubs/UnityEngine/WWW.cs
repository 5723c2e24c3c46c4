// Stand-in for the engine: WWW, a web request. It makes a real HTTP GET in the background; a
// coroutine that yields it waits until it is done. WWW.baseAddress (stand-in only, from the
// environment variable WWW_BASE_URL) can point every request at a server on this machine: the
// request then goes to that scheme, host and port, keeping the URL's path and query.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine {

	public class WWW : CustomYieldInstruction {

		public static string baseAddress = Environment.GetEnvironmentVariable ("WWW_BASE_URL");

		private static readonly HttpClient client = new HttpClient ();

		private readonly string requestUrl;
		private volatile bool done;
		private volatile string failure;
		private byte[] received = new byte[0];
		private long receivedLength;
		private long totalLength = -1;

		public WWW (string url) {
			requestUrl = url;
			string address = Redirect (url);
			Task.Run (() => Fetch (address));
		}

		public string url { get { return requestUrl; } }

		public bool isDone { get { return done; } }

		// Fraction of the body received, 0 to 1.
		public float progress {
			get {
				if (done)
					return 1f;
				long total = Interlocked.Read (ref totalLength);
				return total > 0 ? Mathf.Clamp01 ((float)Interlocked.Read (ref receivedLength) / total) : 0f;
			}
		}

		// Null when the request went well, else what went wrong.
		public string error { get { return done ? failure : null; } }

		public byte[] bytes { get { return done ? received : new byte[0]; } }

		public string text { get { return done ? Encoding.UTF8.GetString (received) : ""; } }

		public override bool keepWaiting { get { return !done; } }

		// The address actually asked: the URL itself, or its path and query on baseAddress.
		private static string Redirect (string url) {
			if (string.IsNullOrEmpty (baseAddress))
				return url;
			Uri original;
			Uri target;
			if (!Uri.TryCreate (url, UriKind.Absolute, out original) || !Uri.TryCreate (baseAddress, UriKind.Absolute, out target))
				return url;
			return target.GetLeftPart (UriPartial.Authority) + original.PathAndQuery;
		}

		private async Task Fetch (string address) {
			try {
				using (HttpResponseMessage response = await client.GetAsync (address, HttpCompletionOption.ResponseHeadersRead)) {
					Interlocked.Exchange (ref totalLength, response.Content.Headers.ContentLength ?? -1);
					using (Stream body = await response.Content.ReadAsStreamAsync ())
					using (MemoryStream kept = new MemoryStream ()) {
						byte[] buffer = new byte[8192];
						int read;
						while ((read = await body.ReadAsync (buffer, 0, buffer.Length)) > 0) {
							kept.Write (buffer, 0, read);
							Interlocked.Add (ref receivedLength, read);
						}
						received = kept.ToArray ();
					}
					if (!response.IsSuccessStatusCode)
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			} catch (Exception e) {
				failure = e.Message;
			} finally {
				done = true;
			}
		}
	}
}
