// Stand-in for the engine's web request: a real HTTP GET on a background task; WWW_HOSTS points a URL's host name at another address.
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : YieldInstruction
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<string> request;

		public WWW(string url)
		{
			request = client.GetStringAsync(Redirect(url));
		}

		/// <summary>WWW_HOSTS holds "name=host:port" pairs, comma separated.</summary>
		static string Redirect(string url)
		{
			var uri = new UriBuilder(url);
			string hosts = Environment.GetEnvironmentVariable("WWW_HOSTS") ?? string.Empty;
			foreach (string[] pair in hosts.Split(',').Select(p => p.Split('=')).Where(p => p.Length == 2))
				if (pair[0].Trim() == uri.Host)
				{
					string[] target = pair[1].Trim().Split(':');
					uri.Host = target[0];
					if (target.Length > 1)
						uri.Port = int.Parse(target[1]);
				}
			return uri.Uri.AbsoluteUri;
		}

		public bool isDone { get { return request.IsCompleted; } }

		public string text { get { return request.Status == TaskStatus.RanToCompletion ? request.Result : string.Empty; } }

		public string error
		{
			get { return request.IsFaulted || request.IsCanceled ? (request.Exception?.GetBaseException().Message ?? "canceled") : null; }
		}

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
	}
}
