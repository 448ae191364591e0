/*
 * Plays the main game through whole scenarios. Each test starts it, feeds it taps, drags, waits,
 * key presses and contacts, then checks level loads, gameManager fields, texture names and texts.
 * Objects are thrown by cloning the manager's emitObjs and made to touch with Engine.Contact. With
 * no solver running, a contact only mirrors an incoming velocity and then sends OnCollisionEnter,
 * or OnTriggerEnter if either collider is a trigger. Instantiate appends "(Clone)" to names, so
 * tests find spawned effects by that suffix.
 */
using UnityEngine;
using Xunit;

// The main game, built and started as the example starts it, played through its commands.
public class MainGameTests : World
{
	/// <summary>
	/// Clones emitObjs[type] at (x, y, 0) and gives it back the prefab's own name. Clearing
	/// isTrigger makes Engine.Contact treat its touches as collisions, so they bounce and send
	/// OnCollisionEnter. The frames let the clone's Start run before the caller uses it.
	/// </summary>
	static GameObject Thrown(gameManager gm, int type, float x, float y)
	{
		var g = (GameObject)Object.Instantiate(gm.emitObjs[type], new Vector3(x, y, 0), Quaternion.identity);
		g.name = gm.emitObjs[type].name;
		g.collider.isTrigger = false;
		Frames();
		return g;
	}

	/// <summary>
	/// A type-0 throwable dropped at (280, -80) onto catchObj; the tests below count each clean one
	/// as a point.
	/// </summary>
	static void Catch(gameManager gm) => Engine.Contact(Thrown(gm, 0, 280, -80), gm.catchObj);

	[Fact]
	public void Splash_loads_the_title_after_two_seconds()
	{
		Game.Start();
		Play("wait 1.9");
		// The load lands between 1.9 and 2.1 seconds: still level 0 at 1.9 s, level 1 by 2.1 s.
		Assert.Equal(0, Application.loadedLevel);
		Play("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void Title_start_closes_the_iris_and_loads_the_game_a_second_later()
	{
		Game.Start();
		Play("wait 2.5", "tap start");
		Assert.True(Get<Animation>("iris").IsPlaying("irisClose"));
		// The game level loads between 0.9 and 1.1 seconds after the tap, while the iris closes.
		Play("wait 0.9");
		Assert.Equal(1, Application.loadedLevel);
		Play("wait 0.2");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void Title_leaderboard_loads_level_4_and_escape_quits()
	{
		Game.Start();
		Play("wait 2.5", "tap Leaderboard", "wait 1.1");
		Assert.Equal(4, Application.loadedLevel);
		Application.LoadLevel(1);
		Play("wait 0.1", "key escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Game_starts_with_level_0_and_the_countdown_turns_it_on()
	{
		Game.Start();
		Play("wait 2.5", "tap start", "wait 1.1");
		gameManager gm = GameObject.Find("GameManager").GetComponent<gameManager>();
		// Read in pairs: health 5, difficultyLevel 0, emitters 0..1, objects 0..1, and at most 4
		// objects in play.
		Assert.Equal(new[] { 5, 0, 0, 1, 0, 1, 4 }, new[] { gm.health, gm.difficultyLevel, gm.lowEmitter, gm.hiEmitter, gm.minObject, gm.maxObject, gm.maxObjects });
		Assert.Equal(90, gm.gameTimer);
		Assert.False(Engine.Lookup("pauseMenu").active);
		Play("wait 1");
		Assert.Equal("3", Get<Renderer>("countdown").material.mainTexture.name);
		Assert.Null(GameObject.Find("Baby"));
		// The countdown shows "3" one second in, and Baby appears only once the countdown has
		// turned itself off.
		Play("wait 3.2");
		Assert.False(Engine.Lookup("countdown").active);
		Assert.NotNull(GameObject.Find("Baby"));
	}

	[Fact]
	public void While_on_the_game_spawns_under_the_cap_sends_flyers_and_counts_time_down()
	{
		gameManager gm = StartGame();
		gm.upObj.transform.position = new Vector3(0, 400, 0);
		Play("wait 15");
		GameObject[] thrown = GameObject.FindGameObjectsWithTag("rock");
		Assert.InRange(thrown.Length, 1, gm.maxObjects);
		Assert.All(thrown, g => Assert.Equal(0, g.GetComponent<rockScript>().levelNum));
		Assert.NotNull(GameObject.Find("flyer(Clone)"));
		// From 90, fifteen seconds of waiting leave at most 75; the shown text is the floor of the
		// timer.
		Assert.InRange(gm.gameTimer, 60, 76);
		Assert.Equal("" + Mathf.FloorToInt(gm.gameTimer), Text("time"));
		float size = gm.gameCam.camera.orthographicSize;
		Assert.InRange(size, 300, 420);
		// The camera's x follows its orthographic size, offset by 200, to three decimal places.
		Assert.Equal(size - 200, gm.gameCam.transform.position.x, 3);
	}

	[Fact]
	public void A_finger_on_LEFT_drags_the_firemen_towards_it()
	{
		StartGame();
		Play("drag LEFT 100");
		// The LEFT touch point is tinted blue while a finger drags it and green again after
		// release.
		Assert.Equal(new Color(0, 0, 1, 1), Get<Renderer>("touchPointL").material.GetColor("_TintColor"));
		Play("wait 1");
		Assert.InRange(GameObject.Find("firemen").transform.position.x, 40, 160);
		Play("release");
		Assert.Equal(new Color(0, 1, 0, 1), Get<Renderer>("touchPointL").material.GetColor("_TintColor"));
	}

	[Fact]
	public void The_pull_is_cut_while_hit_and_gone_while_dazed()
	{
		gameManager gm = StartGame();
		float[] moved = new float[3];
		// Three pulls from x = -60: a normal one, one with playerHitCount 2, and one with
		// playerExplosionCountdown 2. Adding 60 gives the distance moved.
		for (int i = 0; i < 3; i++)
		{
			gm.leftFollow.transform.position = new Vector3(-60, -120, 0);
			gm.leftFollow.rigidbody.velocity = Vector3.zero;
			gm.playerHitCount = i == 1 ? 2 : 0;
			gm.playerExplosionCountdown = i == 2 ? 2 : 0;
			Play("drag LEFT 100", "release");
			moved[i] = gm.leftFollow.transform.position.x + 60;
		}
		// The hit pull must still move, but less than a third as far as the normal one; the dazed
		// pull must not move at all.
		Assert.True(moved[0] > 3 * moved[1] && moved[1] > 0);
		Assert.Equal(0, moved[2]);
	}

	[Fact]
	public void The_right_rescuer_stops_at_949()
	{
		gameManager gm = StartGame();
		gm.rightFollow.transform.position = new Vector3(960, -130, 0);
		Input.SetTouch(0, At(GameObject.Find("RIGHT").transform.position));
		Frames();
		// Starting past the edge at 960, one frame under a finger clamps the right rescuer to 949.
		Assert.Equal(949, gm.rightFollow.transform.position.x);
	}

	[Fact]
	public void Reversing_the_right_drag_splashes()
	{
		StartGame();
		Play("drag RIGHT 250", "release");
		Assert.Null(GameObject.Find("explosion8(Clone)"));
		Play("drag RIGHT 400");
		// A first drag and release spawns no splash; a further drag on RIGHT spawns explosion8
		// under splashA.
		Assert.Equal("splashA", GameObject.Find("explosion8(Clone)").transform.parent.name);
	}

	[Fact]
	public void A_second_finger_takes_the_free_rescuer_but_the_dragging_one_does_not()
	{
		gameManager gm = StartGame();
		Vector3 left = GameObject.Find("LEFT").transform.position;
		Input.SetTouch(0, At(GameObject.Find("RIGHT").transform.position));
		Frames();
		// Finger 0 started on RIGHT, so sliding onto LEFT must not hand it the left rescuer.
		Input.SetTouch(0, At(left));
		Frames();
		Assert.True(gm.rightDragging);
		Assert.False(gm.leftDragging);
		// Finger 1 lands away from both rescuers and then moves onto LEFT, which the free left
		// rescuer takes as finger 1.
		Input.SetTouch(1, At(new Vector3(-140, 230, 0)));
		Frames();
		Input.SetTouch(1, At(left));
		Frames();
		Assert.True(gm.leftDragging);
		Assert.Equal(1, gm.leftFingerNum);
	}

	[Fact]
	public void A_baby_bounces_on_the_trampoline_and_scores_in_the_ambulance()
	{
		gameManager gm = StartGame();
		Play("wait 2.5", "hit Baby trampolineRigged");
		GameObject baby = GameObject.Find("Baby");
		Assert.Equal(1, baby.GetComponent<rockScript>().goodHitCount);
		Assert.True(baby.rigidbody.velocity.y > 390);
		Assert.True(baby.animation.IsPlaying("throw"));
		Assert.True(Get<Animation>("trampolineRigged").isPlaying);
		Play("hit Baby Clean");
		// Object's == treats a destroyed object as null, so this holds once the baby is removed.
		Assert.True(baby == null);
		Assert.Equal("1", Text("score"));
		Assert.Equal("+1", GameObject.Find("babyPoints(Clone)").GetComponent<TextMesh>().text);
		Assert.Equal("newpool", GameObject.Find("steam(Clone)").transform.parent.name);
	}

	[Fact]
	public void Each_bounce_takes_the_next_tier_up_to_the_fifth()
	{
		gameManager gm = StartGame();
		GameObject baby = Thrown(gm, 0, -60, -70);
		GameObject trampoline = GameObject.Find("trampolineRigged");
		string[] clips = { "throw", "twirl", "super" };
		// Contact mirrors the -100 velocity first and only then sends OnCollisionEnter, so the
		// speed read back is the one the trampoline's script sets. Six bounces climb 420, 550,
		// 650, 750, 850 and then stay at 850.
		int[] speeds = { 420, 550, 650, 750, 850, 850 };
		for (int i = 0; i < speeds.Length; i++)
		{
			baby.transform.position = new Vector3(-60, -70, 0);
			baby.rigidbody.velocity = new Vector3(0, -100, 0);
			Engine.Contact(baby, trampoline);
			Assert.Equal(speeds[i], baby.rigidbody.velocity.y, 2);
			// Only the first three tiers have their own clip.
			if (i < 3) Assert.True(baby.animation.IsPlaying(clips[i]));
		}
	}

	[Fact]
	public void The_pass_score_raises_the_level()
	{
		gameManager gm = StartGame();
		float timer = gm.gameTimer;
		Catch(gm);
		Catch(gm);
		// Two catches leave level 0; the third, plus one frame, raises it.
		Assert.Equal(0, gm.difficultyLevel);
		Catch(gm);
		Frames();
		Assert.Equal(1, gm.difficultyLevel);
		Assert.True(gm.extraFires[0].active && gm.emitSpots[1].active);
		Assert.Equal(2, gm.maxObject);
		// The level-up adds 60 seconds, less the time a frame takes.
		Assert.InRange(gm.gameTimer, timer + 59, timer + 60);
		// difficultyLevel 1 is announced as "Level 2", and every rock in play is cleared.
		Assert.Equal("Level 2", GameObject.Find("announce(Clone)").GetComponent<TextMesh>().text);
		Assert.Empty(GameObject.FindGameObjectsWithTag("rock"));
	}

	[Fact]
	public void Poop_in_the_pool_dirties_it_for_ten_seconds_and_a_dirty_catch_scores_nothing()
	{
		gameManager gm = StartGame();
		// Type 2 is the poop that turns catchObj "Dirty" and browns the water.
		Engine.Contact(Thrown(gm, 2, 280, -80), gm.catchObj);
		Assert.Equal("Dirty", gm.catchObj.name);
		Assert.True(Get<Animation>("waterColor").IsPlaying("turnBrown"));
		Catch(gm);
		Frames();
		Assert.Equal("0", Text("score"));
		Assert.NotNull(GameObject.Find("angel(Clone)"));
		// Ten seconds later the pool is "Clean" again and a catch scores.
		Play("wait 10");
		Assert.Equal("Clean", gm.catchObj.name);
		Catch(gm);
		Assert.Equal("1", Text("score"));
	}

	[Fact]
	public void Bombs_and_their_blasts_daze_the_rescuers()
	{
		gameManager gm = StartGame();
		// A type-1 bomb landing on the trampoline sets playerHitCount to 2.
		Engine.Contact(Thrown(gm, 1, -60, -70), GameObject.Find("trampolineRigged"));
		Assert.Equal(2, gm.playerHitCount);
		Assert.True(Get<Animation>("ultrafiremanA").IsPlaying("hurta"));
		Play("wait 0.1", "hit explosion4(Clone) ambulance");
		Assert.InRange(gm.ambulanceExplosionCountdown, 1.9f, 2);
		// An explosions[5] blast touching a poop destroys the poop.
		var splat = (GameObject)Object.Instantiate(gm.explosions[5], Vector3.zero, Quaternion.identity);
		GameObject poop = Thrown(gm, 2, 0, 0);
		Engine.Contact(splat, poop);
		Frames();
		Assert.True(poop == null);
	}

	[Fact]
	public void A_timed_bomb_explodes_after_fifteen_seconds()
	{
		gameManager gm = StartGame();
		GameObject bomb = Thrown(gm, 3, 0, 100);
		// Kinematic, so Contact's bounce leaves it alone; it must still exist at 14.8 s and be
		// gone, with explosion6 spawned, by 15.1 s.
		bomb.rigidbody.isKinematic = true;
		Play("wait 14.8");
		Assert.True(bomb != null);
		Play("wait 0.3");
		Assert.True(bomb == null);
		Assert.NotNull(GameObject.Find("explosion6(Clone)"));
	}

	[Fact]
	public void A_flyer_hit_by_a_rock_drops_a_baby_and_a_coin_that_gives_a_life_back()
	{
		gameManager gm = StartGame();
		Play("wait 2.5", "hit Baby ground");
		// Baby hitting the ground costs one life and marks health icon 4 as babyX.
		Assert.Equal(4, gm.health);
		Assert.Equal("babyX", gm.healthObjs[4].renderer.material.mainTexture.name);
		var flyer = (GameObject)Object.Instantiate(gm.flyers[0], new Vector3(0, 100, 0), Quaternion.identity);
		Frames();
		Engine.Contact(flyer, Thrown(gm, 0, 0, 100));
		Frames();
		Assert.True(flyer == null);
		Assert.NotNull(GameObject.Find("Baby(Clone)"));
		// The coin from the hit flyer, bounced on the trampoline, gives the life and the icon
		// back.
		Play("hit coin(Clone) trampolineRigged");
		Assert.Equal(5, gm.health);
		Assert.Equal("babyIcon", gm.healthObjs[4].renderer.material.mainTexture.name);
		Assert.NotNull(GameObject.Find("stars(Clone)"));
	}

	[Fact]
	public void The_fifth_lost_life_ends_the_game_and_saves_the_scores()
	{
		gameManager gm = StartGame();
		Catch(gm);
		string log = Log(() =>
		{
			// Five throws onto the ground take health from 5 to 0.
			for (int i = 0; i < 5; i++) Engine.Contact(Thrown(gm, 0, 0, -170), GameObject.Find("ground"));
			Frames();
			Assert.Equal("GAME OVER", GameObject.Find("announce(Clone)").GetComponent<TextMesh>().text);
			Assert.All(gm.healthObjs[..5], h => Assert.Equal("babyX", h.renderer.material.mainTexture.name));
			Play("wait 2.7");
		});
		// Engine.Send logs this when the game's message finds no component with logScore, and the
		// stub's Handheld.Vibrate logs its name.
		Assert.Contains("SendMessage logScore has no receiver!", log);
		Assert.Contains("Handheld.Vibrate", log);
		Assert.Equal(3, Application.loadedLevel);
		// The single catch made before the lives ran out is saved as both currentScore and
		// HiScore.
		Assert.Equal(1, PlayerPrefs.GetInt("currentScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("HiScore"));
		Assert.Equal("1", Text("hiscore"));
	}
}
