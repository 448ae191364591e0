/*
 * Starts the example with Game.Start, moves between its levels, and checks labels, scores from
 * PlayerPrefs, iris animations and Application.loadedLevel. The tests' loads and checks make
 * levels 1 to 4 the title, the game, the game-over paper and the leaderboard. The last test points
 * graphUrl at a local HttpListener on a background thread, so that the leaderboard's requests get
 * fixed answers.
 */
using System;
using System.Net;
using System.Text;
using System.Threading;
using Prime31;
using UnityEngine;
using Xunit;

// The title's labels, the game-over paper and the leaderboard, as the example builds them.
public class ScreenTests : World
{
	[Fact]
	public void Labels_show_the_loaded_language()
	{
		LanguageManager.LoadLanguageFile(Language.Greek);
		Game.Start();
		Play("wait 2.5");
		Assert.Equal("Έναρξη", Text("start"));
		Assert.Equal("Κατάταξη", Text("Leaderboard"));
		LanguageManager.LoadLanguageFile(Language.English);
	}

	[Fact]
	public void The_paper_shows_the_scores_and_its_buttons_load_their_levels()
	{
		PlayerPrefs.SetInt("currentScore", 7);
		PlayerPrefs.SetInt("HiScore", 12);
		Game.Start();
		Application.LoadLevel(3);
		Play("wait 0.1", "tap score");
		Assert.False(Get<Animation>("iris").isPlaying);
		Assert.Equal(("7", "12"), (Text("score"), Text("hiscore")));
		GameObject paper = GameObject.Find("paper");
		paper.SetActiveRecursively(false);
		GameObject.Find("gameOver").SendMessage("ShowPaper");
		Assert.True(paper.active);
		Play("tap Leaderboard", "wait 1.1");
		Assert.Equal(4, Application.loadedLevel);
		Application.LoadLevel(3);
		Play("wait 0.1", "tap restart");
		Assert.True(Get<Animation>("iris").IsPlaying("irisClose"));
		Play("wait 1.1");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void The_leaderboard_opens_the_iris_and_restart_goes_back_to_the_title()
	{
		Game.Start();
		Application.LoadLevel(4);
		Play("wait 0.1");
		Assert.True(Get<Animation>("iris").IsPlaying("irisOpen"));
		Play("tap restart", "wait 1.1");
		Assert.Equal(1, Application.loadedLevel);
	}

	// A 3 x 2 PNG: the picture that the graph serves.
	static readonly byte[] png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAC0lEQVR4nGNgwAQAABQAAX3+Hu4AAAAASUVORK5CYII=");

	[Fact]
	public void The_leaderboard_fetches_the_players_picture_from_the_graph()
	{
		var listener = new HttpListener();
		// The port is 18000 plus the process id modulo 1000, so it lies between 18000 and 18999;
		// process 12345 uses 18345.
		int port = 18000 + Environment.ProcessId % 1000;
		listener.Prefixes.Add("http://localhost:" + port + "/");
		listener.Start();
		var server = new Thread(() =>
		{
			try
			{
				while (true)
				{
					HttpListenerContext c = listener.GetContext();
					// /me answers with an id of 42, /42/picture?type=small answers with the PNG,
					// and every other path gets an empty 404.
					byte[] body = c.Request.Url.AbsolutePath == "/me" ? Encoding.UTF8.GetBytes("{\"id\": \"42\", \"name\": \"Alex\"}")
						: c.Request.Url.PathAndQuery == "/42/picture?type=small" ? png : new byte[0];
					c.Response.StatusCode = body.Length > 0 ? 200 : 404;
					c.Response.OutputStream.Write(body, 0, body.Length);
					c.Response.Close();
				}
			}
			catch (HttpListenerException) { }
		});
		server.Start();
		try
		{
			Facebook.graphUrl = "http://localhost:" + port + "/";
			Game.Start();
			Application.LoadLevel(4);
			Renderer picture = null;
			// Polls for up to 300 rounds of 0.03 s game time plus 10 ms of real sleep, stopping
			// once renderer 3 has a texture; the sleep gives the server thread time to answer.
			for (int i = 0; i < 300 && (picture == null || picture.material.mainTexture == null); i++)
			{
				Play("wait 0.03");
				picture = Get<Renderer>("3");
				Thread.Sleep(10);
			}
			Assert.Equal((3, 2), (picture.material.mainTexture.width, picture.material.mainTexture.height));
			Assert.Equal("42", Text("b"));
			Assert.Equal("zzzzzzzzzz" + Facebook.graphUrl + "42/picture?type=small", Text("a"));
		}
		finally
		{
			// Stopping the listener here makes GetContext throw on the server thread, ending its
			// loop even when an assertion fails.
			listener.Stop();
		}
	}
}
