// Stand-in for the two outside web services that LeaderBoardManager.SaveEmail calls through WWW:
// the country-code look-up (GET /json/) and the e-mail collector
// (GET /EmailApi/api/UserInfo/Post?AcName=..&Email=..&CCode=..). A plain web server on loopback
// (127.0.0.1, a free port); point WWW.baseAddress at the address Start returns to use it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public static class StandInWebServer {

	// One record received by the e-mail collector.
	public class EmailRecord {
		public string AcName;
		public string Email;
		public string CCode;
	}

	// Records received by the e-mail collector, in order (lock the list to read it while the
	// server runs).
	public static readonly List<EmailRecord> EmailRecords = new List<EmailRecord> ();

	// Country code answered when this machine's region is not a country (setting, from the
	// environment variable STANDIN_COUNTRY_CODE; "US" when unset).
	public static string fallbackCountryCode = Environment.GetEnvironmentVariable ("STANDIN_COUNTRY_CODE");

	private static HttpListener listener;

	public static string BaseAddress { get; private set; }

	// Starts the server (once) and returns its base address, e.g. "http://127.0.0.1:PORT".
	public static string Start () {
		if (listener != null)
			return BaseAddress;
		TcpListener probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop ();

		BaseAddress = "http://127.0.0.1:" + port;
		listener = new HttpListener ();
		listener.Prefixes.Add (BaseAddress + "/");
		listener.Start ();
		HttpListener running = listener;
		Task.Run (() => Serve (running));
		return BaseAddress;
	}

	public static void Stop () {
		if (listener == null)
			return;
		listener.Close ();
		listener = null;
		BaseAddress = null;
	}

	private static async Task Serve (HttpListener running) {
		while (running.IsListening) {
			HttpListenerContext context;
			try {
				context = await running.GetContextAsync ();
			} catch (Exception) {
				return;
			}
			try {
				Answer (context);
			} catch (Exception e) {
				Console.WriteLine ("StandInWebServer: " + e.Message);
			}
		}
	}

	private static void Answer (HttpListenerContext context) {
		HttpListenerRequest request = context.Request;
		string path = request.Url.AbsolutePath.TrimEnd ('/');
		int status = 200;
		string body;
		string type = "text/plain";

		if (request.HttpMethod != "GET") {
			status = 405;
			body = "Only GET is served";
		} else if (path == "/json") {
			type = "application/json";
			body = "{\"status\":\"success\",\"countryCode\":\"" + CountryCode () + "\",\"query\":\"" + request.RemoteEndPoint.Address + "\"}";
		} else if (path == "/EmailApi/api/UserInfo/Post") {
			EmailRecord record = new EmailRecord ();
			record.AcName = request.QueryString ["AcName"];
			record.Email = request.QueryString ["Email"];
			record.CCode = request.QueryString ["CCode"];
			if (string.IsNullOrEmpty (record.Email)) {
				status = 400;
				body = "Email missing";
			} else {
				lock (EmailRecords)
					EmailRecords.Add (record);
				body = "Saved";
			}
		} else {
			status = 404;
			body = "Not found";
		}

		byte[] data = Encoding.UTF8.GetBytes (body);
		context.Response.StatusCode = status;
		context.Response.ContentType = type + "; charset=utf-8";
		context.Response.ContentLength64 = data.Length;
		context.Response.OutputStream.Write (data, 0, data.Length);
		context.Response.Close ();
	}

	// This machine's two-letter country code; the fallback when its region is not a country
	// (such as the invariant region "IV").
	private static string CountryCode () {
		string code = RegionInfo.CurrentRegion.TwoLetterISORegionName;
		if (IsCountryCode (code) && code != "IV")
			return code.ToUpperInvariant ();
		if (IsCountryCode (fallbackCountryCode))
			return fallbackCountryCode.ToUpperInvariant ();
		return "US";
	}

	private static bool IsCountryCode (string code) {
		return code != null && code.Length == 2 && char.IsLetter (code [0]) && char.IsLetter (code [1]);
	}
}
