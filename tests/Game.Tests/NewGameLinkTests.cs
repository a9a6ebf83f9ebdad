/*
 * Tests the new-game link image on the title. A local HttpListener stands in for the web host. Its
 * popup text has three lines: a flag, the link to open and the image address. With the flag set to
 * 1 the image is downloaded and appears on a later title, and clicking it opens the link. With 0
 * the image is never requested. The downloads arrive in real time, so WaitFor alternates short
 * game waits with real sleeps.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace Game.Tests
{
	public class NewGameLinkTests
	{
		const string Link = "https://example.org/newgame";

		// A 2x3 PNG.
		static readonly byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAADCAIAAAA2iEnWAAAAC0lEQVR4nGNgwAIAABUAAapll8QAAAAASUVORK5CYII=");

		/// <summary>Serves the popup text and the link image on 127.0.0.1; the game reaches it through UNITY_WWW_REDIRECT.</summary>
		sealed class Server : IDisposable
		{
			readonly HttpListener listener = new HttpListener();
			readonly List<string> requests = new List<string>();

			/// <summary>
			/// The lock is needed because the server thread adds paths while the test thread reads
			/// them.
			/// </summary>
			public bool Asked(string path) { lock (requests) return requests.Contains(path); }

			public Server(string popup)
			{
				// Port 0 lets the system choose a free port. The socket is then closed so that
				// HttpListener can bind that port.
				TcpListener free = new TcpListener(IPAddress.Loopback, 0);
				free.Start();
				int port = ((IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
				listener.Start();
				// Each test builds Server before GameRun, so the variable is already set when the
				// session starts.
				Environment.SetEnvironmentVariable("UNITY_WWW_REDIRECT", "http://Valbezo.example=http://127.0.0.1:" + port);
				new Thread(() => {
					try {
						while (true) {
							// GetContext blocks. Once Dispose closes the listener it throws, and
							// the empty catch ends the thread.
							HttpListenerContext c = listener.GetContext();
							lock (requests) requests.Add(c.Request.Url.AbsolutePath);
							// Every path except /link.png gets the popup text.
							byte[] body = c.Request.Url.AbsolutePath == "/link.png" ? png : Encoding.UTF8.GetBytes(popup);
							c.Response.OutputStream.Write(body, 0, body.Length);
							c.Response.Close();
						}
					} catch (Exception) { }
				}) { IsBackground = true }.Start();
			}

			public void Dispose()
			{
				// The redirect is cleared so that later runs in this process do not use it.
				Environment.SetEnvironmentVariable("UNITY_WWW_REDIRECT", null);
				listener.Close();
			}
		}

		// Lets the game run while the downloads arrive (real time), until some rounds after the given request.
		static void WaitFor(GameRun run, Server server, string path, int rounds)
		{
			// This stops at most 100 rounds in. Otherwise the loop ends once the condition has
			// held for `rounds` rounds: with 5, a request first seen in round 12 ends the loop
			// after round 16. For /link.png the image must also be ready.
			for (int i = 0, after = 0; i < 100 && after < rounds; i++)
			{
				run.Do("wait 0.1");
				Thread.Sleep(40);
				if (server.Asked(path) && (path != "/link.png" || GameManager.instance.newGameLinkImage.isReady)) after++;
			}
		}

		[Fact]
		public void LinkImageShowsOnALaterTitleAndOpensTheLink()
		{
			using (Server server = new Server("1\n" + Link + "\nhttp://Valbezo.example/link.png"))
			using (GameRun run = new GameRun())
			{
				UIDownloadTexture link = GameManager.instance.newGameLinkImage;
				WaitFor(run, server, "/link.png", 5);
				// The ready image is not shown on the title that was already open; it appears only
				// after leaving and coming back.
				Assert.False(link.mainObject.activeSelf);
				run.Do("click GameManager.OpenShop", "esc");
				Assert.True(link.mainObject.activeInHierarchy);
				// The served PNG is 2 pixels wide.
				Assert.Equal(2, link.targetTexture.width);
				run.Do("click GameManager.OnClickNewGameLink");
				Assert.Equal(Link, run.session.lastURL);
				Assert.False(link.mainObject.activeSelf);
			}
		}

		[Fact]
		public void ClosedLinkStaysClosed()
		{
			using (Server server = new Server("1\n" + Link + "\nhttp://Valbezo.example/link.png"))
			using (GameRun run = new GameRun())
			{
				UIDownloadTexture link = GameManager.instance.newGameLinkImage;
				WaitFor(run, server, "/link.png", 5);
				// Closing the link hides it, and coming back to the title keeps it hidden.
				run.Do("click GameManager.OpenShop", "esc", "click GameManager.OnCloseNewGameLink");
				Assert.False(link.mainObject.activeSelf);
				run.Do("click GameManager.OpenShop", "esc");
				Assert.False(link.mainObject.activeSelf);
				// Nothing was opened, so no URL was recorded.
				Assert.Equal("", run.session.lastURL);
			}
		}

		[Fact]
		public void PopupWithoutTheFlagShowsNoLink()
		{
			using (Server server = new Server("0\n" + Link + "\nhttp://Valbezo.example/link.png"))
			using (GameRun run = new GameRun())
			{
				// With the flag at 0 there is no image to wait for, so the loop waits longer after
				// the popup request.
				WaitFor(run, server, "/popup/crossyraider.txt", 25);
				run.Do("click GameManager.OpenShop", "esc");
				Assert.False(GameManager.instance.newGameLinkImage.mainObject.activeSelf);
				Assert.False(server.Asked("/link.png"));
			}
		}
	}
}
