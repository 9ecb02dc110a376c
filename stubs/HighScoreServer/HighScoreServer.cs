// Stand-in for the game's online high-score server: listens on a prefix of this machine, stores and
// prints each name and score it is sent, answers "OK", and 400 to anything else.
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;

public class HighScoreServer : IDisposable
{
	public readonly List<string> scores = new List<string>();
	readonly HttpListener listener = new HttpListener();

	public HighScoreServer(string prefix)
	{
		listener.Prefixes.Add(prefix);
		listener.Start();
		Task.Run(Serve);
	}

	async Task Serve()
	{
		while (true)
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
			string name = context.Request.QueryString["name"], score = context.Request.QueryString["score"];
			var response = context.Response;
			if (name != null && score != null)
			{
				lock (scores)
					scores.Add(name + " " + score);
				Console.WriteLine("high-score server: stored " + name + " " + score);
			}
			else
				response.StatusCode = 400;
			var body = Encoding.UTF8.GetBytes(response.StatusCode == 200 ? "OK" : "Bad Request");
			response.OutputStream.Write(body, 0, body.Length);
			response.Close();
		}
	}

	public void Dispose() => listener.Close();
}
