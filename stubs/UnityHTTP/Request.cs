// Stand-in for UnityHTTP's HTTP.Request (the UnityHTTP library): a real HTTP request made through
// System.Net.Http on a background task. The caller polls isDone, exception and response each frame.
// A host may hold answers, as a slow network does: a request that Held names stays not done until Held lets it go.
using System;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace HTTP
{
	public class Request
	{
		// One cookie jar for every request, as UnityHTTP keeps it; the handler reads and fills it.
		public static CookieContainer cookies { get; } = new CookieContainer();

		private static readonly HttpClient client = new HttpClient(new SocketsHttpHandler
		{
			CookieContainer = cookies,
			UseCookies = true,
		})
		{
			Timeout = Timeout.InfiniteTimeSpan,
		};

		public Headers headers = new Headers();

		// Seconds; 0 or less means no limit.
		public float timeout;

		public Uri uri { get; private set; }

		private readonly string method;
		private readonly byte[] bytes;
		private bool keepAlive = true;
		private CancellationTokenSource cancel;
		private volatile bool aborted;
		private volatile bool done;
		private volatile Exception error;
		private volatile Response reply;

		public static Func<Uri, bool> Held;

		public bool isDone { get { return done && (Held == null || !Held(uri)); } }
		public Exception exception { get { return error; } }
		public Response response { get { return reply; } }

		public Request(string method, string uri)
			: this(method, uri, null)
		{
		}

		public Request(string method, string uri, byte[] bytes)
		{
			this.method = method;
			this.uri = new Uri(uri);
			this.bytes = bytes;
		}

		public void SetKeepAlive(bool keepAlive)
		{
			this.keepAlive = keepAlive;
		}

		public void Send()
		{
			HttpRequestMessage message = BuildMessage();
			cancel = new CancellationTokenSource();
			if (timeout > 0f)
			{
				cancel.CancelAfter(TimeSpan.FromSeconds(timeout));
			}
			// While a request is out, each engine frame waits a little real time for it.
			UnityEngine.World.RealWorkBegin();
			Task.Run(() => Run(message, cancel.Token));
		}

		public void Abort()
		{
			aborted = true;
			if (cancel != null)
			{
				cancel.Cancel();
			}
		}

		private HttpRequestMessage BuildMessage()
		{
			var message = new HttpRequestMessage(new HttpMethod(method), uri);
			if (bytes != null)
			{
				message.Content = new ByteArrayContent(bytes);
			}
			if (!keepAlive)
			{
				message.Headers.ConnectionClose = true;
			}
			foreach (string name in headers.Keys)
			{
				string value = headers.Get(name);
				if (string.Equals(name, "Content-Length", StringComparison.OrdinalIgnoreCase))
				{
					// The content works out its own length from the bytes.
					continue;
				}
				if (!message.Headers.TryAddWithoutValidation(name, value) && message.Content != null)
				{
					message.Content.Headers.TryAddWithoutValidation(name, value);
				}
			}
			return message;
		}

		private async Task Run(HttpRequestMessage message, CancellationToken token)
		{
			try
			{
				using (message)
				using (HttpResponseMessage answer = await client.SendAsync(message, token).ConfigureAwait(false))
				{
					byte[] body = await answer.Content.ReadAsByteArrayAsync(token).ConfigureAwait(false);
					var result = new Response((int)answer.StatusCode, answer.ReasonPhrase ?? string.Empty, body);
					foreach (var header in answer.Headers)
					{
						foreach (string value in header.Value)
						{
							result.headers.Add(header.Key, value);
						}
					}
					foreach (var header in answer.Content.Headers)
					{
						foreach (string value in header.Value)
						{
							result.headers.Add(header.Key, value);
						}
					}
					reply = result;
				}
			}
			catch (OperationCanceledException e)
			{
				error = aborted ? new HTTPException("Request aborted", e) : new TimeoutException("Request timed out after " + timeout + " s", e);
			}
			catch (HttpRequestException e)
			{
				// A refused or unreachable host is passed on as the socket error, as UnityHTTP's own
				// socket code would throw it.
				SocketException socket = e.InnerException as SocketException;
				error = socket != null ? (Exception)socket : new HTTPException(e.Message, e);
			}
			catch (Exception e)
			{
				error = e;
			}
			finally
			{
				done = true;
				UnityEngine.World.RealWorkEnd();
			}
		}
	}
}
