// Stand-in for the engine's WWW web-request class: a real HTTP GET in the background; GAME_WWW_BASE points it at a server on this machine.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Starts a GET of the URL when made. The scheme, host and port of the environment variable
	/// GAME_WWW_BASE (by default http://127.0.0.1:8080, this machine) replace the URL's; the path
	/// and query stay. isDone waits for the answer or the failure, so what a run sees does not
	/// depend on how fast the server answers against the simulated frames: text then holds the body,
	/// error the failure (null on success; an HTTP error status counts as a failure).
	/// </summary>
	public class WWW
	{
		const string BaseVariable = "GAME_WWW_BASE";

		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };

		volatile bool done;
		Task fetch;
		string body = "";
		string failure;

		public WWW(string url)
		{
			string target;
			try
			{
				target = Redirect(url);
			}
			catch (Exception e)
			{
				failure = e.Message;
				done = true;
				return;
			}
			Console.WriteLine("[www] GET " + target);
			fetch = Task.Run(() => Fetch(target));
		}

		public bool isDone
		{
			get { if (fetch != null) fetch.Wait(); return done; }
		}

		/// <summary>The failure's message, or null; read it once isDone.</summary>
		public string error
		{
			get { return done ? failure : null; }
		}

		/// <summary>The body as text; "" until isDone and after a failure.</summary>
		public string text
		{
			get { return done ? body : ""; }
		}

		async Task Fetch(string target)
		{
			try
			{
				using (HttpResponseMessage response = await client.GetAsync(target).ConfigureAwait(false))
				{
					if (response.IsSuccessStatusCode)
						body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
					else
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				failure = e.Message;
			}
			done = true;
		}

		static string Redirect(string url)
		{
			string baseUrl = Environment.GetEnvironmentVariable(BaseVariable);
			if (string.IsNullOrEmpty(baseUrl))
				baseUrl = "http://127.0.0.1:8080";
			Uri baseUri = new Uri(baseUrl, UriKind.Absolute);
			UriBuilder builder = new UriBuilder(new Uri(url, UriKind.Absolute));
			builder.Scheme = baseUri.Scheme;
			builder.Host = baseUri.Host;
			builder.Port = baseUri.Port;
			return builder.Uri.AbsoluteUri;
		}
	}
}
