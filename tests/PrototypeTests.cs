/*
 * Builds each prototype's objects by hand with World's helpers and checks them through frames,
 * touches and Engine.Contact. CarGame and Bird set up the car and bird scenes that two tests each
 * share. Messages that nothing in these scenes handles are checked through the engine's "has no
 * receiver" log lines, read with World.Log. Destruction is checked with ==, Unity's overloaded
 * equality that is true for a destroyed object.
 */
using UnityEngine;
using Xunit;

// The other prototypes, each in a scene of its own.
public class PrototypeTests : World
{
	static GameObject Child(GameObject parent, string name, float x = 0)
	{
		GameObject g = Make(name, x);
		g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// LevelStart at x 3 inside the level prefab and CARBODY at x 1 inside the car prefab set the
	/// positions checked later; the single frame at the end brings up scene1.
	/// </summary>
	static gameManagerScript CarGame()
	{
		Cam();
		gameManagerScript car = Make("manager").AddComponent<gameManagerScript>();
		car.gameObject.AddComponent<AudioSource>();
		car.scenes = new GameObject[4];
		for (int i = 0; i < 4; i++) car.scenes[i] = Engine.Prefab("scene" + i);
		car.gameCam = Engine.Prefab("gameCam");
		car.levels = new[] { Engine.Prefab("level0") };
		Child(car.levels[0], "LevelStart", 3);
		Child(car.levels[0], "timeAmountText").AddComponent<TextMesh>();
		car.vehicles = new[] { Engine.Prefab("car") };
		Child(car.vehicles[0], "CARBODY", 1);
		car.explosion = Engine.Prefab("boom");
		car.winSound = new AudioClip { name = "win" };
		Frames();
		return car;
	}

	[Fact]
	public void Car_game_spawns_a_level_follows_the_car_and_routes_held_buttons()
	{
		gameManagerScript car = CarGame();
		Assert.NotNull(GameObject.Find("scene1(Clone)"));
		car.SendMessage("LoadLevel", 0);
		// The car spawns at LevelStart's x 3; moved 2 further to 5, its CARBODY is at 6, where the
		// camera copy is three frames later. Those three frames of 1/30 s also give the timer 0.1.
		Assert.Equal(3, GameObject.Find("car(Clone)").transform.position.x);
		car.vehicle.transform.position += new Vector3(2, 0, 0);
		Frames(3);
		Assert.Null(GameObject.Find("scene1(Clone)"));
		Assert.Equal(6, car.gameCamCopy.transform.position.x);
		Assert.Equal(0.1f, car.gameTimer, 3);
		// The go and start buttons are boxes at y -2: holding go sends AddGas, which nothing here
		// receives, and start switches to scene3.
		Box("go", 0, -2);
		Box("start", 2, -2);
		string log = Log(() => Stroke(0, new Vector3(0, -2, 0), new Vector3(0, -2, 0)));
		Assert.Contains("SendMessage AddGas has no receiver!", log);
		Stroke(0, new Vector3(2, -2, 0), new Vector3(2, -2, 0));
		Assert.NotNull(GameObject.Find("scene3(Clone)"));
	}

	[Fact]
	public void Car_game_dead_and_end_of_level()
	{
		gameManagerScript car = CarGame();
		car.LoadLevel(0);
		car.SendMessage("Dead");
		// Within 31 frames Dead stops the game and leaves the boom at the car's x 3; 30 frames
		// later the level is removed and scene3 is up.
		Frames(31);
		Assert.False(car.gameOn);
		Assert.Equal(3, GameObject.Find("boom(Clone)").transform.position.x);
		Frames(30);
		Assert.True(car.level == null);
		Assert.NotNull(GameObject.Find("scene3(Clone)"));
		car.LoadLevel(0);
		Assert.Equal(0, car.gameTimer);
		car.SendMessage("EndLevel");
		Frames(61);
		// Sixty frames of 1/30 s add up to just under 2 seconds.
		Assert.Equal("1", GameObject.Find("timeAmountText").GetComponent<TextMesh>().text);
		Assert.True(car.audio.isPlaying && car.audio.clip == car.winSound);
		Frames(60);
		Assert.True(car.level == null && car.vehicle == null && car.gameCamCopy == null);
		Assert.Null(GameObject.Find("level0(Clone)"));
	}

	static birdScriptold Bird()
	{
		Make("GameManager");
		birdScriptold bird = Make("bird").AddComponent<birdScriptold>();
		// With no gravity, the bird's velocity checked later comes only from its own script.
		bird.gameObject.AddComponent<Rigidbody>().useGravity = false;
		bird.gameObject.AddComponent<SphereCollider>().isTrigger = true;
		bird.birdSpeed = 2;
		bird.dropResetTime = 1;
		bird.rock = Engine.Prefab("rock");
		bird.pointsDisplay = Engine.Prefab("points");
		bird.pointsDisplay.AddComponent<TextMesh>();
		bird.explode = Engine.Prefab("explode");
		return bird;
	}

	[Fact]
	public void A_bird_flies_left_and_drops_one_rock_on_a_kitten_until_its_reset_time()
	{
		birdScriptold bird = Bird();
		Box("kitten", 0, -10, 10, "kitten");
		System.Func<int> rocks = () => System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "rock(Clone)").Length;
		// Three frames in, the bird flies left at birdSpeed 2 and has dropped a rock over the
		// kitten. By 28 frames (about 0.93 s) no new rock has fallen, and by 38 (about 1.27 s)
		// exactly one more has, in line with the 1 s dropResetTime.
		Frames(3);
		Assert.Equal(-2, bird.rigidbody.velocity.x);
		int dropped = rocks();
		Assert.True(dropped > 0);
		Frames(25);
		Assert.Equal(dropped, rocks());
		Frames(10);
		Assert.Equal(dropped + 1, rocks());
	}

	[Fact]
	public void A_bullet_kills_the_bird_for_100_points()
	{
		birdScriptold bird = Bird();
		GameObject bullet = Box("bullet", 1, 0, 1, "bullet");
		bullet.AddComponent<Rigidbody>();
		Frames();
		string log = Log(() => Engine.Contact(bird.gameObject, bullet));
		Assert.Contains("SendMessage KillBird has no receiver!", log);
		Assert.Contains("SendMessage AddScore has no receiver!", log);
		Assert.Equal("100", GameObject.Find("points(Clone)").GetComponent<TextMesh>().text);
		Assert.NotNull(GameObject.Find("explode(Clone)"));
		Frames();
		Assert.True(bird == null && bullet == null);
	}

	[Fact]
	public void The_cat_is_hit_by_birds_and_picks_up_jewels()
	{
		Make("GameManager");
		GameObject cat = Box("cat", 0, 0);
		cat.AddComponent<PlayerScript>();
		GameObject bird = Box("bird", 1, 0, 1, "bird"), jewel = Box("jewel", -1, 0, 1, "jewel");
		string log = Log(() =>
		{
			// Touching the bird sends HitCat and touching the jewel sends AddJewel; one frame
			// later the jewel is destroyed and the bird is not.
			Engine.Contact(cat, bird);
			Engine.Contact(cat, jewel);
		});
		Assert.Contains("SendMessage HitCat has no receiver!", log);
		Assert.Contains("SendMessage AddJewel has no receiver!", log);
		Frames();
		Assert.True(jewel == null && bird != null);
	}

	[Fact]
	public void A_hard_hit_explodes_the_block_and_pushes_bodies_near_it()
	{
		Make("broken").AddComponent<MeshFilter>().mesh = new Mesh();
		Make("explosion").AddComponent<Animation>();
		GameObject near = Box("near", 20, 0), far = Box("far", 60, 0);
		near.AddComponent<Rigidbody>();
		far.AddComponent<Rigidbody>();
		GameObject blockObject = Box("block", 0, 0);
		blockObject.AddComponent<Rigidbody>();
		block b = blockObject.AddComponent<block>();
		Frames();
		// With gravity off, velocity is only what the test sets: a frame at -50 leaves health at
		// 200, and a frame at +50 destroys the block, pushes the body at x 20 away and leaves the
		// one at x 60 still.
		blockObject.rigidbody.velocity = new Vector3(0, -50, 0);
		Frames();
		Assert.Equal(200, b.health);
		blockObject.rigidbody.velocity = new Vector3(0, 50, 0);
		Frames();
		Assert.True(blockObject == null);
		Assert.True(near.rigidbody.velocity.x > 0);
		Assert.Equal(Vector3.zero, far.rigidbody.velocity);
		Assert.True(GameObject.Find("explosion(Clone)").animation.isPlaying);
	}

	[Fact]
	public void The_flipbook_holds_time_turns_pages_on_taps_and_goes()
	{
		Cam();
		GameObject book = Box("book", 0, 0);
		book.AddComponent<Renderer>();
		flipbook flip = book.AddComponent<flipbook>();
		flip.pageTextures = new[] { new Texture2D(1, 1) { name = "p0" }, new Texture2D(1, 1) { name = "p1" } };
		Frames();
		// The flipbook stops time from its first frame; the tap on its last page removes the book
		// and sets timeScale back to 1.
		Assert.Equal(0, Time.timeScale);
		Tap(book);
		Assert.Equal("p1", book.renderer.material.mainTexture.name);
		Tap(book);
		Assert.True(book == null);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void The_finger_pointer_follows_its_finger_and_parks_when_lifted()
	{
		Camera cam = Cam();
		fingerpoint pointer = Make("pointer").AddComponent<fingerpoint>();
		// fingerNum 1 picks the second touch and places the pointer 1.3 in front of the camera,
		// ignoring touch 0 at (100, 100); once touch 1 ends, the pointer is parked at (10000,
		// 100000, 100000).
		pointer.fingerNum = 1;
		Input.SetTouch(0, new Vector2(100, 100));
		Input.SetTouch(1, new Vector2(480, 480));
		Frames();
		Assert.Equal(cam.ScreenToWorldPoint(new Vector3(480, 480, 1.3f)), pointer.transform.position);
		Input.SetTouch(1, new Vector2(600, 480));
		Frames();
		Assert.Equal(cam.ScreenToWorldPoint(new Vector3(600, 480, 1.3f)), pointer.transform.position);
		Input.EndTouch(1);
		Frames();
		Assert.Equal(new Vector3(10000, 100000, 100000), pointer.transform.position);
	}

	[Fact]
	public void The_armoury_shows_the_saved_bullet_counts()
	{
		for (int i = 0; i < 4; i++) PlayerPrefs.SetInt("bullet" + i, 5 + i);
		var counts = new GameObject[4];
		for (int i = 0; i < 4; i++) (counts[i] = Make(i + "bulletNum")).AddComponent<TextMesh>();
		GameObject armoury = Make("armoury");
		armoury.AddComponent<armourystart>();
		armoury.AddComponent<NewBehaviourScript>().gunNums = counts;
		// Turning the armoury off and on runs its components' enable-time code before the frame,
		// which writes bullet0 to bullet3 (5 to 8) into the text meshes in order.
		armoury.active = false;
		armoury.active = true;
		Frames();
		Assert.Equal(new[] { "5", "6", "7", "8" }, System.Array.ConvertAll(counts, c => c.GetComponent<TextMesh>().text));
	}

	[Fact]
	public void Motion_helpers_roll_lift_pin_follow_and_tilt()
	{
		GameObject roller = Make("roller"), turner = Make("turner"), lifter = Make("lifter"), pushed = Make("pushed"), pinned = Make("pinned", 1, 5), follower = Make("follower"), tilted = Make("tilted");
		roller.AddComponent<NewBehaviourScript4>();
		turner.AddComponent<NewBehaviourScript5>();
		lifter.AddComponent<Rigidbody>();
		lifter.AddComponent<NewBehaviourScript8>();
		pushed.AddComponent<Rigidbody>();
		pushed.AddComponent<addForce>().force = new Vector3(0, 30, 0);
		pinned.AddComponent<gotofloor>().height = 2;
		follower.AddComponent<gotoobj>().cx = Make("target", 3);
		tilted.AddComponent<tile>().tiltMult = 10;
		Input.acceleration = new Vector3(0.5f, 1, 0);
		Frames();
		roller.transform.position = turner.transform.position = new Vector3(0.1f, 0, 0);
		Frames();
		Assert.Equal(-0.0052f, (roller.transform.rotation * Vector3.forward).y, 4);
		Assert.Equal(-0.0052f, (turner.transform.rotation * Vector3.forward).x, 4);
		// Worked numbers for two frames of 1/30 s: addForce 30 on the default mass 1 matches 30 ×
		// 1/30 = 1; gotofloor sets y to height 2 and keeps x 1; the follower closes 2/30 of its
		// gap to the target at x 3 each frame, 0.2 and then about 0.387, which is 3 × (1 -
		// (28/30)²).
		Assert.Equal(2000 / 30f, lifter.rigidbody.velocity.y, 2);
		Assert.Equal(1, pushed.rigidbody.velocity.y, 4);
		Assert.Equal(new Vector3(1, 2, 0), pinned.transform.position);
		Assert.Equal(3 * (1 - (1 - 2 / 30f) * (1 - 2 / 30f)), follower.transform.position.x, 4);
		Assert.True(tilted.transform.localPosition.x > 0 && tilted.transform.localPosition.y > 0);
		GameObject zone = Box("zone", 0, 0);
		zone.collider.isTrigger = true;
		// Entering the trigger zone raises the lifter's upward speed from about 66.7 to about
		// 733.3.
		Engine.Contact(lifter, zone, true);
		Assert.Equal(22000 / 30f, lifter.rigidbody.velocity.y, 2);
	}

	[Fact]
	public void Wind_wobble_hiding_and_the_shooter()
	{
		Make("GameManager");
		GameObject wind = Box("wind", 0, 0), bullet = Box("bullet", 0, 0, 1, "bullet");
		wind.collider.isTrigger = true;
		windField field = wind.AddComponent<windField>();
		// One contact with windField x 3 gives 3 × 1/30 = 0.1 of x velocity.
		field.x = 3;
		bullet.AddComponent<Rigidbody>();
		Frames();
		Engine.Contact(wind, bullet, true);
		Assert.Equal(0.1f, bullet.rigidbody.velocity.x, 4);
		rightGuyMove guy = Make("guy").AddComponent<rightGuyMove>();
		guy.gameObject.AddComponent<Rigidbody>().velocity = new Vector3(10, 0, 0);
		// The guy finds the object named by objToFollow within one frame, and its velocity of 10
		// shows in the leg animation speed and in tramp's rotation.
		guy.objToFollow = "bullet";
		guy.Aroot = Make("Aroot");
		guy.Broot = Make("Broot");
		guy.Atorso = Make("Atorso");
		guy.Btorso = Make("Btorso");
		guy.tramp = Make("tramp");
		(guy.ALegs = Make("ALegs")).AddComponent<Animation>();
		(guy.BLegs = Make("BLegs")).AddComponent<Animation>();
		Frames();
		Assert.Equal(bullet, guy.follow);
		Assert.NotEqual(1, guy.ALegs.animation["idle"].speed);
		Assert.NotEqual(Quaternion.identity, guy.tramp.transform.localRotation);
		GameObject hidden = Make("hidden");
		// hideonenable deactivates its object as soon as it is added, with no frame in between.
		hidden.AddComponent<hideonenable>();
		Assert.False(hidden.active);
		shooterScript shooter = Make("shooter").AddComponent<shooterScript>();
		Assert.Contains("SendMessage invincible has no receiver!", Log(() => shooter.SendMessage("Hide")));
	}
}
