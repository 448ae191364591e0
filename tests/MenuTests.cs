/*
 * Drives the main game through World.Play's typed taps, waits and keys after StartGame, then
 * checks the game manager's fields, Time.timeScale, PlayerPrefs and named objects. Every test
 * starts from the fresh world built by World's constructor.
 */
using UnityEngine;
using Xunit;

// The game's menus and effects, as the game manager runs them in level 2.
public class MenuTests : World
{
	[Fact]
	public void Pause_help_and_audio()
	{
		gameManager gm = StartGame();
		// Three nextHelp taps in all page through the instructions: after the first, the help
		// plane shows help1, and after the third the instructions object is inactive.
		Play("tap nextHelp");
		Assert.Equal("help1", Get<Renderer>("helpPlane").material.mainTexture.name);
		Play("tap nextHelp", "tap nextHelp");
		Assert.False(Engine.Lookup("instructions").active);
		gm.SendMessage("OnApplicationFocus");
		Play("tap menu");
		Assert.True(gm.pauseMenu.active);
		Assert.Equal(0, Time.timeScale);
		// The audio button toggles a value kept in PlayerPrefs under "audio": the first tap stores
		// 0, clears soundSwitch and shows speakerOff, and the second stores 1 and the music plays
		// again.
		Play("tap audioButton");
		Assert.False(gm.soundSwitch);
		Assert.Equal(0, PlayerPrefs.GetInt("audio"));
		Assert.Equal("speakerOff", Get<Renderer>("audioButton").material.mainTexture.name);
		Play("tap audioButton");
		Assert.True(gm.music.audio.isPlaying);
		Assert.Equal(1, PlayerPrefs.GetInt("audio"));
		Play("tap menu");
		Assert.False(gm.pauseMenu.active);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Skipping_help_hides_it_and_opens_the_iris()
	{
		StartGame();
		Play("tap skipHelp");
		Assert.False(Engine.Lookup("instructions").active);
		Assert.True(Get<Animation>("iris").IsPlaying("irisOpen"));
	}

	[Fact]
	public void A_level_button_loads_its_level_or_reports_that_it_does_not_exist()
	{
		gameManager gm = StartGame();
		// BabyScore(2) puts currentScore at 2, which shows whether a level button reloaded the
		// level: tapping the missing level 2 keeps it at 2, while tapping level 1 resets it to 0
		// and closes the pause menu.
		gm.BabyScore(2);
		Play("tap menu", "tap 2");
		Assert.Equal("level 2 does not exist", Text("levelSelectText"));
		Assert.Equal(2, gm.currentScore);
		Play("tap 1");
		Assert.Equal(0, gm.currentScore);
		Assert.False(gm.pauseMenu.active);
	}

	[Fact]
	public void A_language_button_loads_that_language_and_shows_the_start_menu()
	{
		gameManager gm = StartGame();
		Play("tap menu", "tap languageMenu");
		Assert.True(gm.languageMenu.active);
		Play("tap 6", "wait 0.1");
		Assert.False(gm.languageMenu.active);
		Assert.NotNull(GameObject.Find("menuScene(Clone)"));
		Assert.Equal("Empezar", Text("start"));
		Play("tap languageMenu", "tap 3", "wait 0.1");
		Assert.Equal("Έναρξη", Text("start"));
		gm.BabyScore(2);
		Play("tap menu", "tap start", "wait 0.1");
		Assert.Null(GameObject.Find("menuScene(Clone)"));
		Assert.Equal("0", Text("score"));
		// LanguageManager is called statically, so the test loads English again itself after
		// switching to Greek.
		LanguageManager.LoadLanguageFile(Language.English);
	}

	[Fact]
	public void Leaderboards_post_score_restart_and_main_menu()
	{
		gameManager gm = StartGame();
		Play("tap menu", "tap loadleaderboards");
		Assert.True(gm.fbleaderboards.active);
		// The tagged object made while the panel is open must be destroyed when it closes; entry
		// == null uses Unity's overloaded equality, which is true for a destroyed object.
		GameObject entry = new GameObject("entry") { tag = "facebook" };
		Play("tap loadleaderboards");
		Assert.False(gm.fbleaderboards.active);
		Assert.True(entry == null);
		Assert.Contains("SendMessage postScore has no receiver!", Log(() => Play("tap postScore")));
		gm.BabyScore(2);
		Play("tap restart");
		Assert.Equal(0, gm.currentScore);
		Play("tap menu", "tap mainMenu", "wait 0.1");
		Assert.Equal(1, Application.loadedLevel);
		Play("tap start", "wait 1.1");
		Assert.Equal(2, Application.loadedLevel);
		Play("key escape");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Effects_made_by_the_game_manager()
	{
		gameManager gm = StartGame();
		GameObject manager = gm.gameObject;
		// PlaySound reads its vector as clip number, pitch and volume: (3, 1.2, 0.5) plays sound3
		// at pitch 1.2 and volume 0.5.
		manager.SendMessage("PlaySound", new Vector3(3, 1.2f, 0.5f));
		AudioSource sound = GameObject.Find("sound(Clone)").audio;
		Assert.Equal(("sound3", 1.2f, 0.5f, true), (sound.clip.name, sound.pitch, sound.volume, sound.isPlaying));
		// displayPoints shows the z of its vector, so (5, 6, 7) gives "+7", and the angel from (1,
		// 10, 20) is at x 10 and above y 20 after the frames below.
		manager.SendMessage("makeAngel", new Vector3(1, 10, 20));
		manager.SendMessage("MakeDeadBaby", new Vector3(0, 0, 0));
		manager.SendMessage("displayPoints", new Vector3(5, 6, 7));
		GameObject bleeder = new GameObject("bleeder");
		bleeder.AddComponent<emitBlood>();
		Play("wait 0.3");
		Engine.Contact(bleeder, GameObject.Find("ground"));
		Frames();
		Vector3 angel = GameObject.Find("angel(Clone)").transform.position;
		Assert.True(angel.x == 10 && angel.y > 20);
		Assert.NotEqual(Vector3.zero, GameObject.Find("explosion1(Clone)").rigidbody.velocity);
		Assert.Equal("+7", GameObject.Find("points(Clone)").GetComponent<TextMesh>().text);
		Assert.Equal(-150, GameObject.Find("bloodSpray(Clone)").transform.position.y);
		gm.StartCoroutine(gm.Announce("hello", 0.5f));
		Assert.Equal("hello", GameObject.Find("announce(Clone)").GetComponent<TextMesh>().text);
		Play("wait 0.6");
		Assert.Null(GameObject.Find("announce(Clone)"));
		Play("wait 1.2");
		Assert.Null(GameObject.Find("points(Clone)"));
	}

	[Fact]
	public void Lifetimes()
	{
		GameObject timed = new GameObject("timed"), told = new GameObject("told"), dying = new GameObject("dying"), blast = new GameObject("blast");
		timed.AddComponent<dieInSeconds1>().DieIn(0.5f);
		told.AddComponent<die>().timeToDie = 0.5f;
		dying.AddComponent<dieInSeconds>().timeToDie = 0.5f;
		blast.AddComponent<explosion>();
		Time.timeScale = 0;
		Frames(30);
		Assert.True(dying != null && timed != null);
		Time.timeScale = 1;
		blast.SendMessage("Die");
		// At 1/30 s a frame, 20 frames are about 0.67 s, past the 0.5 s timers: dying and timed
		// go, and blast goes after its Die message, but told lasts until it is sent Die itself.
		// The 30 frames at timeScale 0 show the first two timers follow scaled time.
		Frames(20);
		Assert.True(dying == null && timed == null && blast == null);
		Assert.True(told != null);
		told.SendMessage("Die");
		Frames(20);
		Assert.True(told == null);
	}
}
