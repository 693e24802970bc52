// Stand-in for the game's score server, not rebuilt: an HTTP listener on loopback that answers SetScore with the score it read.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

public class ScoreServer
{
	readonly HttpListener listener = new HttpListener();
	readonly TextWriter output;

	public ScoreServer(int port, TextWriter output)
	{
		this.output = output;
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
	}

	public void Start()
	{
		listener.Start();
		Task.Run(Serve);
	}

	public void Stop() { listener.Close(); }

	async Task Serve()
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (Exception)
			{
				return;
			}
			Answer(context);
		}
	}

	/// <summary>/Service/UserService/SetScore?ht=JSON answers &lt;string&gt;score&lt;/string&gt;; any other request, 404.</summary>
	void Answer(HttpListenerContext context)
	{
		string ht = context.Request.QueryString["ht"];
		output.WriteLine("received " + context.Request.Url.AbsolutePath + " ht=" + ht);
		byte[] body = new byte[0];
		if (context.Request.Url.AbsolutePath == "/Service/UserService/SetScore" && ht != null)
		{
			using (JsonDocument json = JsonDocument.Parse(ht))
				body = Encoding.UTF8.GetBytes("<string>" + json.RootElement.GetProperty("score").GetRawText() + "</string>");
			context.Response.ContentType = "text/xml";
		}
		else
			context.Response.StatusCode = 404;
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}
}
