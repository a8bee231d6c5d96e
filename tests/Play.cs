// Runs the example host in-process, as `dotnet run --project example` would, on its own PlayerPrefs file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
	public readonly string Prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
	public string Log = string.Empty;

	public Play(bool tutorialDone = true)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Prefs);
		// The promo server is this machine's closed port unless a test serves it: no run looks a host up.
		if (Environment.GetEnvironmentVariable("WWW_HOSTS") == null)
			Environment.SetEnvironmentVariable("WWW_HOSTS", "xpromo.studio.example=127.0.0.1:9");
		if (tutorialDone)
		{
			EngineHost.Reset();
			PlayerPrefsX.SetBool("Completed_tutorial", true);
			PlayerPrefs.Save();
		}
	}

	/// <summary>Feeds the commands (one a line) to the host and returns what it printed; the log goes to Log.</summary>
	public string Run(string commands)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Prefs);
		StringWriter output = new StringWriter(), error = new StringWriter();
		Program.Run(new StringReader(commands.Replace(";", "\n")), output, error);
		Log = error.ToString();
		Assert.DoesNotContain("Exception", Log);
		return output.ToString();
	}

	public void Dispose() { File.Delete(Prefs); }

	/// <summary>A server on 127.0.0.1 serving files by path (404 otherwise); port is where it listens.</summary>
	public static HttpListener Serve(Dictionary<string, byte[]> files, out int port)
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		HttpListener server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		Task.Run(async () =>
		{
			while (server.IsListening)
			{
				HttpListenerContext c;
				try { c = await server.GetContextAsync(); }
				catch (Exception) { return; }
				byte[] body;
				if (files.TryGetValue(c.Request.Url.AbsolutePath, out body))
					c.Response.OutputStream.Write(body, 0, body.Length);
				else
					c.Response.StatusCode = 404;
				c.Response.Close();
			}
		});
		return server;
	}
}
