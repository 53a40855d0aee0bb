// Stand-in for the game's own server (which cannot be had): a plain HTTP server on 127.0.0.1 that
// answers every API the game sends, from its own state per account and from the data files in
// data/ beside it.
//
//   dotnet run --project stubs/server -- [--port N] [--data DIR]
//
// --port 0 (the default) picks a free port. --data is the folder the accounts are kept in
// (accounts.json); by default <temp>/telrorex-server. It prints "listening on http://127.0.0.1:N/".
//
// Wire format (src/Framework/ServerWebRequest.cs): the URL is the base URL + the API name; the form
// comes as the query string (GET) or as an urlencoded body (POST). Its field "param" holds the
// request's parameters as one JSON object encrypted by Framework.EncryptionTool (compiled in from
// src/Framework). The account is kept in a session cookie set by GameRegistAccount and GameLogin.
// The reply is a JSON object: res_code (0 = success), res_msg with an error, then the fields of the
// response. Files under /contents/ are the asset catalogue and files (Assets.cs).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;

namespace Telrorex.ServerStandIn
{
	public static class Program
	{
		public const string SESSION_COOKIE = "TLXSID";

		public static int Main(string[] args)
		{
			int port = 0;
			string dataDir = Path.Combine(Path.GetTempPath(), "telrorex-server");
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--port" && i + 1 < args.Length)
				{
					port = int.Parse(args[++i]);
				}
				else if (args[i] == "--data" && i + 1 < args.Length)
				{
					dataDir = Path.GetFullPath(args[++i]);
				}
				else
				{
					Console.Error.WriteLine("usage: Server [--port N] [--data DIR]");
					return 2;
				}
			}

			string fileDir = Path.Combine(AppContext.BaseDirectory, "data");
			Game game = new Game(new GameData(fileDir), new Store(dataDir));
			Assets assets = new Assets(Path.Combine(fileDir, "assets"));

			if (port == 0)
			{
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			string prefix = "http://127.0.0.1:" + port + "/";
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			Console.WriteLine("accounts in " + dataDir);
			Console.WriteLine("listening on " + prefix);
			Console.Out.Flush();

			while (listener.IsListening)
			{
				HttpListenerContext context = listener.GetContext();
				System.Threading.ThreadPool.QueueUserWorkItem(_ => Serve(context, game, assets));
			}
			return 0;
		}

		private static void Serve(HttpListenerContext context, Game game, Assets assets)
		{
			HttpListenerRequest request = context.Request;
			HttpListenerResponse response = context.Response;
			try
			{
				string path = request.Url.AbsolutePath.TrimStart('/');
				if (path.StartsWith(Assets.ROOT, StringComparison.Ordinal))
				{
					byte[] file = assets.Get(path.Substring(Assets.ROOT.Length));
					Console.WriteLine(path + (file == null ? ": no such file" : ": " + file.Length + " bytes"));
					if (file == null)
					{
						response.StatusCode = 404;
					}
					else
					{
						response.ContentType = path.EndsWith(".json") ? "application/json; charset=utf-8" : "application/octet-stream";
						response.OutputStream.Write(file, 0, file.Length);
					}
					return;
				}

				NameValueCollection form = request.QueryString;
				if (request.HttpMethod == "POST")
				{
					using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
					{
						form = HttpUtility.ParseQueryString(reader.ReadToEnd());
					}
				}
				Cookie cookie = request.Cookies[SESSION_COOKIE];
				string baseUrl = "http://" + request.Url.Authority + "/";
				Game.Answer answer = game.Handle(path, form["param"], cookie != null ? cookie.Value : null, baseUrl);
				if (answer == null)
				{
					Console.WriteLine(path + ": no such API");
					response.StatusCode = 404;
					return;
				}
				if (answer.newSession != null)
				{
					response.Headers.Add("Set-Cookie", SESSION_COOKIE + "=" + answer.newSession + "; Path=/");
				}
				Console.WriteLine(path + " -> " + answer.resCode);
				byte[] body = Encoding.UTF8.GetBytes(answer.json);
				response.ContentType = "application/json; charset=utf-8";
				response.OutputStream.Write(body, 0, body.Length);
			}
			catch (Exception e)
			{
				Console.WriteLine(request.Url.AbsolutePath + ": " + e);
				response.StatusCode = 500;
			}
			finally
			{
				response.Close();
			}
		}
	}
}
