/*
 * Drives a touch-controlled catching game by routing FingerGestures events to menu buttons and to
 * two physics bodies that fingers drag sideways. PickObject raycasts each touch to find a button
 * or a drag handle, and up to two fingers each hold one body. Each body is pushed toward its
 * finger with a force that grows with the distance, weakened or cancelled while stun timers run.
 * While gameOn is set, GameUpdate counts down those timers and the round clock and spawns objects
 * from the current difficulty's ranges, while Update eases the camera zoom. Public methods, many
 * taking a packed Vector3, record score, health and hits and spawn effects. LoadLevel resets the
 * round, StartLevel then loads the difficulty-0 ranges, and EndLevel saves the scores before
 * changing scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class gameManager : MonoBehaviour
{
	public GameObject game;
	/// <summary>
	/// True while a finger owns the left handle; leftFingerNum holds that finger's index. The pair
	/// is only acted on together, so the index alone means nothing once the flag is false. The
	/// right pair works the same way.
	/// </summary>
	public bool leftDragging;
	public int leftFingerNum;
	public bool rightDragging;
	public int rightFingerNum;
	/// <summary>
	/// Score thresholds indexed by difficultyLevel; BabyScore calls LevelUp once currentScore
	/// reaches the entry for the current difficulty.
	/// </summary>
	public int[] levelPassScores;
	/// <summary>
	/// Seconds of stun left on the left body: hitPlayer sets it to 2 and GameUpdate counts it down.
	/// While it is positive the drag multiplier drops from 800000 to 100000.
	/// </summary>
	public float playerHitCount;
	/// <summary>
	/// The same stun timer for the right body, whose normal multiplier is 600000.
	/// </summary>
	public float ambulanceHitCount;
	public int amboDir;
	public GameObject iris;
	public GameObject leftFollow;
	public GameObject rightFollow;
	public GameObject[] extraFires;
	public GameObject[] scenes;
	/// <summary>
	/// sceneLoaded is the live copy of scenes[sceneNumber]. ChangeScene replaces it and LoadLevel
	/// destroys it.
	/// </summary>
	private int sceneNumber;
	private GameObject sceneLoaded;
	public GameObject gameCam;
	/// <summary>
	/// Points at gameCam after LoadLevel. Dead and WaitAndReset destroy the object it refers to.
	/// </summary>
	private GameObject currentGameCam;
	/// <summary>
	/// Last touch position converted to world space at depth 200, the point the dragged bodies are
	/// pulled toward.
	/// </summary>
	private Vector3 currentDragPos;
	public GameObject[] levels;
	private GameObject level;
	public GameObject[] enemies;
	public GameObject pointsDisplay;
	public GameObject babyDisplay;
	public GameObject scoreDisplay;
	public GameObject timeDisplay;
	public GameObject announce;
	/// <summary>
	/// One life icon per slot; slot health-1 is the last life still shown. AddHealth can reach slot
	/// 5, since health is capped at 6.
	/// </summary>
	public GameObject[] healthObjs;
	public int health;
	/// <summary>
	/// Index 0 marks the left handle and index 1 the right; they are tinted blue while held and
	/// green on release.
	/// </summary>
	public GameObject[] touchPoints;
	public Texture2D[] babyXicon;
	public int babyScore;
	public int currentLevel;
	public int currentScore;
	public int streak;
	public int difficultyLevel;
	private bool gameOn;
	public GameObject endLevel;
	public GameObject pauseMenu;
	public GameObject languageMenu;
	public GameObject fbleaderboards;
	public GameObject[] explosions;
	public bool paused;
	public GameObject upObj;
	public GameObject soundObj;
	public AudioClip[] sounds;
	public bool soundSwitch;
	public Texture2D[] speakerButtons;
	public GameObject music;
	public GameObject angel;
	public GameObject coin;
	public GameObject bloodSpray;
	public GameObject collapseSmoke;
	public GameObject steam;
	public GameObject dizzy;
	private float screenx;
	private float screeny;
	private Vector3 finger3DPos;
	/// <summary>
	/// Round clock in seconds, shown floored in timeDisplay. LoadLevel sets it to 90 and AddTime
	/// adds to it.
	/// </summary>
	public float gameTimer;
	public GameObject instructions;
	public int helpNum;
	public Texture2D[] helpImages;
	public GameObject[] flyers;
	public float flyerTimer;
	public GameObject[] emitObjs;
	public float emitTimer;
	/// <summary>
	/// Counts spawns in the current wave. After more than numObjects spawns GameUpdate pauses 4
	/// seconds and starts a new wave.
	/// </summary>
	public int babyEmitNum;
	public Vector3[] babyEmitInfo;
	public float babytimer;
	public GameObject[] emitSpots;
	/// <summary>
	/// The five range arrays each hold one entry per difficulty, with x as the low bound and y as
	/// the high. The integer bounds are floored, and the emitter and type highs are exclusive
	/// because they feed Random.Range(int, int). LevelUp can raise difficultyLevel to 5, so each
	/// array needs six entries.
	/// </summary>
	public Vector3[] emitterRange;
	public Vector3[] speedRange;
	public Vector3[] typeRange;
	public Vector3[] timeRange;
	public Vector3[] numRange;
	public int lowEmitter;
	public int hiEmitter;
	public float lowSpeed;
	public float hiSpeed;
	public float minTime;
	public float maxTime;
	public int minObject;
	public int maxObject;
	public int minObjects;
	public int maxObjects;
	public int numObjects;
	/// <summary>
	/// Smoothed height of upObj, eased each GameUpdate; Update turns it into the camera's target
	/// zoom.
	/// </summary>
	public float camUp;
	public int currentNumBabies;
	/// <summary>
	/// While multiBaby is set, multiTimer accumulates, and after 30 seconds the min and max object
	/// counts drop back to 1.
	/// </summary>
	public float multiTimer;
	public bool multiBaby;
	public bool camMove;
	public Vector3 camPos;
	/// <summary>
	/// x of the right body's last force vector; a sign change against it triggers Splash.
	/// </summary>
	public float oldDir;
	/// <summary>
	/// Set for the 10 seconds of poopWater, while catchObj is renamed "Dirty".
	/// </summary>
	public bool poison;
	public GameObject catchObj;
	public GameObject analyticsObj;
	/// <summary>
	/// Seconds left of an explosion stun; while positive the drag force on that body is zero.
	/// </summary>
	public float ambulanceExplosionCountdown;
	public float playerExplosionCountdown;
	
	public virtual void FingerGestures_OnFingerDown( int fingerIndex, Vector2 fingerPos )
	{
		// Buttons are recognised by the name of the collider the touch ray hits; a touch on empty
		// space does nothing here.
		GameObject go = PickObject( fingerPos );
		if ( go != null )
		{
			currentDragPos = Camera.main.ScreenToWorldPoint( new Vector3( fingerPos.x, fingerPos.y, 200 ) );
			if ( go.name == "skipHelp" )
			{
				instructions.SetActiveRecursively( false );
				Time.timeScale = 1;
				iris.animation.Stop( );
				iris.animation.Play( "irisOpen" );
			}
			// The leaderboards button toggles the panel. Closing it also destroys every object
			// tagged "facebook", so the entries built for it do not outlive it.
			if ( go.name == "loadleaderboards" && fbleaderboards.active )
			{
				fbleaderboards.SetActiveRecursively( false );
				GameObject[] fbEntries = GameObject.FindGameObjectsWithTag( "facebook" );
				foreach ( GameObject entry in fbEntries )
				{
					Destroy( entry );
				}
			}
			else
			{
				if ( go.name == "loadleaderboards" )
				if ( !fbleaderboards.active )
				{
					fbleaderboards.SetActiveRecursively( true );
				}
			}
			if ( go.name == "postScore" )
			{
				GameObject.Find( "ui" ).SendMessage( "postScore", currentScore );
			}
			// Opening the pause menu freezes game time with timeScale 0, and closing it restores
			// 1. Coroutines waiting on WaitForSeconds stall while it is open.
			if ( go.name == "menu" || go.name == "pauseMenu" )
			{
				if ( pauseMenu.active )
				{
					pauseMenu.SetActiveRecursively( false );
					Time.timeScale = 1;
				}
				else
				{
					if ( !pauseMenu.active )
					{
						pauseMenu.SetActiveRecursively( true );
						Time.timeScale = 0;
					}
				}
			}
			if ( go.name == "nextLevel" || go.name == "restart" )
			{
				// Both buttons restart at the first level (index 0), not at currentLevel + 1, and
				// only when at least one level exists.
				int firstLevel = 1;
				if ( firstLevel <= levels.Length )
				{
					LoadLevel( firstLevel - 1 );
				}
			}
			if ( go.name == "mainMenu" || go.name == "quitgame" )
			{
				Application.LoadLevel( 1 );
			}
			// forceVector is still zero here, so force is zero and the AddForce on the right rescuer
			// below pushes nothing. Only the clamp and drag state take effect on finger down.
			Vector3 forceVector = default(Vector3);
			float forceMag = Vector3.Magnitude( forceVector ) * 900000;
			Vector3 forceNorm = Vector3.Normalize( - forceVector );
			Vector3 force = forceNorm * forceMag;
			// Touching a handle claims it for this finger at once. The right handle is also held
			// left of x 950, being snapped back to 949 when at or past it.
			if ( go.name == "LEFT" )
			{
				Vector3 position = leftFollow.rigidbody.transform.position;
				forceVector = new Vector3( position.x - currentDragPos.x, 0, 0 );
				leftDragging = true;
				leftFingerNum = fingerIndex;
				touchPoints[0].renderer.material.SetColor( "_TintColor", new Color( 0, 0, 1, 1 ) );
			}
			if ( go.name == "RIGHT" )
			{
				Vector3 position2 = rightFollow.rigidbody.transform.position;
				forceVector = new Vector3( position2.x - currentDragPos.x, 0, 0 );
				if ( rightFollow.transform.position.x >= 950 )
				{
					int maxX = 949;
					Vector3 clamped = rightFollow.transform.position;
					clamped.x = maxX;
					rightFollow.transform.position = clamped;
				}
				else
				{
					rightFollow.rigidbody.AddForce( force );
				}
				rightDragging = true;
				rightFingerNum = fingerIndex;
				touchPoints[1].renderer.material.SetColor( "_TintColor", new Color( 0, 0, 1, 1 ) );
			}
		}
	}
	
	public virtual void FingerGestures_OnFingerMove( int fingerIndex, Vector2 fingerPos )
	{
		GameObject go = PickObject( fingerPos );
		if ( go != null )
		{
			// A finger that slides onto a handle claims it only if that handle is free and the
			// finger is not already holding the other handle. Two fingers on two handles therefore
			// never swap, and one finger cannot hold both.
			if ( go.name == "LEFT" )
			{
				if ( !leftDragging )
				{
					if ( rightDragging && fingerIndex != rightFingerNum )
					{
						leftDragging = true;
						leftFingerNum = fingerIndex;
						touchPoints[0].renderer.material.SetColor( "_TintColor", new Color( 0, 0, 1, 1 ) );
					}
					else
					{
						if ( !rightDragging )
						{
							leftDragging = true;
							leftFingerNum = fingerIndex;
							touchPoints[0].renderer.material.SetColor( "_TintColor", new Color( 0, 0, 1, 1 ) );
						}
					}
				}
			}
			if ( go.name == "RIGHT" )
			{
				if ( !rightDragging )
				{
					if ( leftDragging && fingerIndex != leftFingerNum )
					{
						rightDragging = true;
						rightFingerNum = fingerIndex;
						touchPoints[1].renderer.material.SetColor( "_TintColor", new Color( 0, 0, 1, 1 ) );
					}
					else
					{
						if ( !leftDragging )
						{
							rightDragging = true;
							rightFingerNum = fingerIndex;
							touchPoints[1].renderer.material.SetColor( "_TintColor", new Color( 0, 0, 1, 1 ) );
						}
					}
				}
			}
		}
		currentDragPos = Camera.main.ScreenToWorldPoint( new Vector3( fingerPos.x, fingerPos.y, 200 ) );
		Vector3 forceVector = default(Vector3);
		float forceMag = default(float);
		Vector3 forceNorm = default(Vector3);
		Vector3 force = default(Vector3);
		// The force works as a spring toward the finger along x only. For example, with the body
		// at x 100 and the finger at 160, forceVector.x is -60, the normalized negation is
		// (1,0,0), and the magnitude 60 × 800000 gives 48,000,000 pushing right. A zero distance
		// gives a zero force.
		if ( leftDragging && fingerIndex == leftFingerNum )
		{
			Vector3 position = leftFollow.rigidbody.transform.position;
			forceVector = new Vector3( position.x - currentDragPos.x, 0, 0 );
			if ( playerHitCount <= 0 )
			{
				forceMag = Vector3.Magnitude( forceVector ) * 800000;
			}
			else
			{
				forceMag = Vector3.Magnitude( forceVector ) * 100000;
			}
			if ( playerExplosionCountdown > 0 )
			{
				forceMag = 0;
			}
			forceNorm = Vector3.Normalize( - forceVector );
			force = forceNorm * forceMag;
			leftFollow.rigidbody.AddForce( force );
			leftFingerNum = fingerIndex;
		}
		if ( rightDragging && fingerIndex == rightFingerNum )
		{
			Vector3 position2 = rightFollow.rigidbody.transform.position;
			forceVector = new Vector3( position2.x - currentDragPos.x, 0, 0 );
			// A splash plays when the pull reverses direction between two frames. oldDir starts at
			// 0, so the first frame of a drag never splashes.
			if ( forceVector.x > 0 && oldDir < 0 )
			{
				Splash( 1 );
			}
			else
			{
				if ( forceVector.x < 0 && oldDir > 0 )
				{
					Splash( 2 );
				}
			}
			if ( ambulanceHitCount <= 0 )
			{
				forceMag = Vector3.Magnitude( forceVector ) * 600000;
			}
			else
			{
				forceMag = Vector3.Magnitude( forceVector ) * 100000;
			}
			if ( ambulanceExplosionCountdown > 0 )
			{
				forceMag = 0;
			}
			forceNorm = Vector3.Normalize( - forceVector );
			force = forceNorm * forceMag;
			rightFingerNum = fingerIndex;
			// At or past x 950 the body is snapped to 949 and gets no force that frame, so the
			// right body cannot be dragged further right.
			if ( rightFollow.transform.position.x >= 950 )
			{
				int maxX = 949;
				Vector3 clamped = rightFollow.transform.position;
				clamped.x = maxX;
				rightFollow.transform.position = clamped;
			}
			else
			{
				rightFollow.rigidbody.AddForce( force );
			}
			oldDir = forceVector.x;
		}
	}
	
	public virtual IEnumerator poopWater()
	{
		// The water turns brown, and catchObj is named "Dirty" for 10 seconds before reverting to
		// "Clean". The fumes effect is parented to the marker so it moves with it.
		poison = true;
		GameObject.Find( "waterColor" ).animation.Stop( );
		GameObject.Find( "waterColor" ).animation.Play( "turnBrown" );
		catchObj.name = "Dirty";
		GameObject pos = GameObject.Find( "poopFumesPosition" );
		GameObject fx = explosions[9];
		GameObject fxclone = (GameObject)Instantiate( fx, pos.transform.position, fx.transform.rotation );
		fxclone.transform.parent = pos.transform;
		yield return new WaitForSeconds( 10f );
		catchObj.name = "Clean";
		poison = false;
	}
	
	public virtual void Splash( int dir )
	{
		GameObject spla1 = GameObject.Find( "splashA" );
		GameObject spla2 = GameObject.Find( "splashB" );
		// dir 2 plays at splashA and any other value at splashB; the rotation is taken from
		// explosions[2], not from the splash prefab.
		if ( dir == 2 )
		{
			GameObject fxclone = (GameObject)Instantiate( explosions[8], spla1.transform.position, explosions[2].transform.rotation );
			fxclone.transform.parent = spla1.transform;
		}
		else
		{
			GameObject fxclone2 = (GameObject)Instantiate( explosions[8], spla2.transform.position, explosions[2].transform.rotation );
			fxclone2.transform.parent = spla2.transform;
		}
	}
	
	public virtual void FingerGestures_OnFingerStationary( int fingerIndex, Vector2 fingerPos, float elapsedTime )
	{
		// Does the same force step as FingerGestures_OnFingerMove for a finger held still, so the
		// body keeps being pulled toward a resting finger. This version does not check for
		// splashes or claim handles.
		GameObject go = PickObject( fingerPos );
		currentDragPos = Camera.main.ScreenToWorldPoint( new Vector3( fingerPos.x, fingerPos.y, 200 ) );
		Vector3 forceVector = default(Vector3);
		float forceMag = default(float);
		Vector3 forceNorm = default(Vector3);
		Vector3 force = default(Vector3);
		if ( leftDragging && fingerIndex == leftFingerNum )
		{
			Vector3 position = leftFollow.rigidbody.transform.position;
			forceVector = new Vector3( position.x - currentDragPos.x, 0, 0 );
			if ( playerHitCount <= 0 )
			{
				forceMag = Vector3.Magnitude( forceVector ) * 800000;
			}
			else
			{
				forceMag = Vector3.Magnitude( forceVector ) * 100000;
			}
			if ( playerExplosionCountdown > 0 )
			{
				forceMag = 0;
			}
			forceNorm = Vector3.Normalize( - forceVector );
			force = forceNorm * forceMag;
			leftFollow.rigidbody.AddForce( force );
			leftFingerNum = fingerIndex;
		}
		if ( rightDragging && fingerIndex == rightFingerNum )
		{
			Vector3 position2 = rightFollow.rigidbody.transform.position;
			forceVector = new Vector3( position2.x - currentDragPos.x, 0, 0 );
			if ( ambulanceHitCount <= 0 )
			{
				forceMag = Vector3.Magnitude( forceVector ) * 600000;
			}
			else
			{
				forceMag = Vector3.Magnitude( forceVector ) * 100000;
			}
			if ( ambulanceExplosionCountdown > 0 )
			{
				forceMag = 0;
			}
			forceNorm = Vector3.Normalize( - forceVector );
			force = forceNorm * forceMag;
			if ( rightFollow.transform.position.x >= 950 )
			{
				int maxX = 949;
				Vector3 clamped = rightFollow.transform.position;
				clamped.x = maxX;
				rightFollow.transform.position = clamped;
			}
			else
			{
				rightFollow.rigidbody.AddForce( force );
			}
			rightFingerNum = fingerIndex;
		}
	}
	
	public virtual void FingerGestures_OnFingerDragMove( int fingerIndex, Vector2 fingerPos, Vector2 delta )
	{
	}
	
	public virtual void FingerGestures_OnFingerDragEnd( int fingerIndex, Vector2 fingerPos )
	{
	}
	
	public virtual void OnEnable()
	{
		// Every handler is added here and removed in OnDisable and OnApplicationQuit, so the game
		// only responds to touch while this component is enabled. English is loaded as the
		// starting language each time it is enabled.
		FingerGestures.OnFingerDragBegin += new FingerGestures.FingerDragBeginEventHandler( FingerGestures_OnFingerDragBegin );
		FingerGestures.OnFingerDragMove += new FingerGestures.FingerDragMoveEventHandler( FingerGestures_OnFingerDragMove );
		FingerGestures.OnFingerDragEnd += new FingerGestures.FingerDragEndEventHandler( FingerGestures_OnFingerDragEnd );
		FingerGestures.OnFingerDown += new FingerGestures.FingerDownEventHandler( FingerGestures_OnFingerDown );
		FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler( FingerGestures_OnFingerUp );
		FingerGestures.OnTap += new FingerGestures.TapEventHandler( FingerGestures_OnTap );
		FingerGestures.OnFingerMove += new FingerGestures.FingerMoveEventHandler( FingerGestures_OnFingerMove );
		FingerGestures.OnFingerStationary += new FingerGestures.FingerStationaryEventHandler( FingerGestures_OnFingerStationary );
		LanguageManager.LoadLanguageFile( Language.English );
	}
	
	public virtual void OnDisable()
	{
		FingerGestures.OnFingerDragBegin -= new FingerGestures.FingerDragBeginEventHandler( FingerGestures_OnFingerDragBegin );
		FingerGestures.OnFingerDragMove -= new FingerGestures.FingerDragMoveEventHandler( FingerGestures_OnFingerDragMove );
		FingerGestures.OnFingerDragEnd -= new FingerGestures.FingerDragEndEventHandler( FingerGestures_OnFingerDragEnd );
		FingerGestures.OnFingerDown -= new FingerGestures.FingerDownEventHandler( FingerGestures_OnFingerDown );
		FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler( FingerGestures_OnFingerUp );
		FingerGestures.OnTap -= new FingerGestures.TapEventHandler( FingerGestures_OnTap );
		FingerGestures.OnFingerMove -= new FingerGestures.FingerMoveEventHandler( FingerGestures_OnFingerMove );
		FingerGestures.OnFingerStationary -= new FingerGestures.FingerStationaryEventHandler( FingerGestures_OnFingerStationary );
	}
	
	public virtual void OnApplicationQuit()
	{
		FingerGestures.OnFingerDragBegin -= new FingerGestures.FingerDragBeginEventHandler( FingerGestures_OnFingerDragBegin );
		FingerGestures.OnFingerDragMove -= new FingerGestures.FingerDragMoveEventHandler( FingerGestures_OnFingerDragMove );
		FingerGestures.OnFingerDragEnd -= new FingerGestures.FingerDragEndEventHandler( FingerGestures_OnFingerDragEnd );
		FingerGestures.OnFingerDown -= new FingerGestures.FingerDownEventHandler( FingerGestures_OnFingerDown );
		FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler( FingerGestures_OnFingerUp );
		FingerGestures.OnTap -= new FingerGestures.TapEventHandler( FingerGestures_OnTap );
		FingerGestures.OnFingerMove -= new FingerGestures.FingerMoveEventHandler( FingerGestures_OnFingerMove );
		FingerGestures.OnFingerStationary -= new FingerGestures.FingerStationaryEventHandler( FingerGestures_OnFingerStationary );
	}
	
	public virtual void Start()
	{
		// Expects an object named "!_DO_NOT_DESTROY" in the scene; it receives the launch log here
		// and the score log in EndLevel.
		analyticsObj = GameObject.Find( "!_DO_NOT_DESTROY" );
		analyticsObj.SendMessage( "logLaunch" );
		string name = "alex";
		camPos = new Vector3( 0, 0, -300 );
		screenx = Screen.width * 0.01f;
		screeny = Screen.height * 0.01f;
		// The game hierarchy is hidden and then switched back on by LoadLevel(0), which also
		// resets all round state.
		game.SetActiveRecursively( false );
		int firstLevel = 1;
		if ( firstLevel <= levels.Length )
		{
			LoadLevel( firstLevel - 1 );
		}
	}
	
	public virtual void Update()
	{
		// Escape (the Android back key) leaves for scene 1 at any time, even mid-round.
		if ( Input.GetKeyDown( KeyCode.Escape ) )
		{
			Application.LoadLevel( 1 );
		}
		if ( gameOn )
		{
			GameUpdate( );
		}
		if ( camMove )
		{
			// The target size follows the smoothed camUp, and Lerp eases about one unit of time
			// per second toward it. Within 250–420 the camera moves with the size, for example
			// size 300 puts it at x 100, y 70. Outside that range the size is pinned to the bound
			// and the position is left alone.
			float targetSize = camUp * 0.6f + 150;
			float cam = Mathf.Lerp( gameCam.camera.orthographicSize, targetSize, Time.deltaTime * 1 );
			if ( cam >= 250 )
			{
				if ( cam <= 420 )
				{
					gameCam.camera.orthographicSize = cam;
					float posy = cam - 230;
					Vector3 position = gameCam.transform.position;
					position.y = posy;
					gameCam.transform.position = position;
					float posx = cam - 200;
					Vector3 position2 = gameCam.transform.position;
					position2.x = posx;
					gameCam.transform.position = position2;
				}
				else
				{
					gameCam.camera.orthographicSize = 420;
				}
			}
			else
			{
				gameCam.camera.orthographicSize = 250;
			}
		}
		float accy = -Input.acceleration.y;
		if ( accy > 0.5f )
		{
			accy = 0.5f;
		}
		else
		{
			if ( accy < -0.5f )
			{
				accy = -0.5f;
			}
		}
	}
	
	public virtual void GameUpdate()
	{
		if ( multiBaby )
		{
			multiTimer += Time.deltaTime;
			if ( multiTimer > 30 )
			{
				minObjects = 1;
				maxObjects = 1;
				multiBaby = false;
			}
		}
		// Each timer is counted down only while it is not negative, so it settles just below zero
		// rather than drifting down without limit.
		if ( playerHitCount >= 0 )
		{
			playerHitCount -= Time.deltaTime;
		}
		if ( ambulanceHitCount >= 0 )
		{
			ambulanceHitCount -= Time.deltaTime;
		}
		if ( ambulanceExplosionCountdown >= 0 )
		{
			ambulanceExplosionCountdown -= Time.deltaTime;
		}
		if ( playerExplosionCountdown >= 0 )
		{
			playerExplosionCountdown -= Time.deltaTime;
		}
		// The clock speeds up with Time.time, which counts from app start rather than round start.
		// At 200 seconds speedUp is 2, so gameTimer falls two seconds per real second.
		float speedUp = Time.time * 0.005f + 1;
		float step = Time.deltaTime * speedUp;
		gameTimer -= step;
		TextMesh disTime = (TextMesh)timeDisplay.GetComponent( typeof( TextMesh ) );
		disTime.text = "" + Mathf.FloorToInt( gameTimer );
		camUp = Mathf.Lerp( camUp, upObj.transform.position.y, Time.deltaTime * 3 );
		babytimer -= Time.deltaTime;
		if ( babytimer < 0 )
		{
			// A spawn is skipped while currentNumBabies has reached maxObjects, but the timer
			// still resets, so spawning resumes on the next tick after something calls MinusBaby.
			if ( currentNumBabies < maxObjects )
			{
				// The integer Range excludes the high bound, so type and emitter indexes run from
				// min to max-1. The spawned object starts kinematic and receives its launch
				// velocity and difficulty by SendMessage.
				int objectType = UnityEngine.Random.Range( minObject, maxObject );
				GameObject prefab = emitObjs[objectType];
				int emitter = UnityEngine.Random.Range( lowEmitter, hiEmitter );
				GameObject go = (GameObject)Instantiate( prefab, emitSpots[emitter].transform.position, prefab.transform.rotation );
				go.name = prefab.name;
				currentNumBabies++;
				go.rigidbody.isKinematic = true;
				go.SendMessage( "Jump", new Vector3( UnityEngine.Random.Range( lowSpeed, hiSpeed ), 150, 0 ) );
				go.SendMessage( "Level", difficultyLevel );
				babyEmitNum++;
			}
			// After more than numObjects spawns the wave ends with a fixed 4-second gap. Otherwise
			// the next spawn comes after a random minTime–maxTime delay.
			if ( babyEmitNum > numObjects )
			{
				babyEmitNum = 0;
				babytimer = 4;
			}
			else
			{
				babytimer = UnityEngine.Random.Range( minTime, maxTime );
			}
		}
		flyerTimer += Time.deltaTime;
		// Every 15 seconds the flyer for the current difficulty is spawned at its prefab position.
		// It is skipped if there is no entry or the entry is null.
		if ( flyerTimer > 15 )
		{
			flyerTimer = 0;
			if ( difficultyLevel <= flyers.Length - 1 && flyers[difficultyLevel] != null )
			{
				Instantiate( flyers[difficultyLevel], flyers[difficultyLevel].transform.position, flyers[difficultyLevel].transform.rotation );
			}
		}
	}
	
	public virtual void PlaySound( Vector3 soundData )
	{
		if ( soundSwitch )
		{
			// The Vector3 packs the clip index in x (truncated to int), pitch in y and volume in
			// z. Each call creates a new soundObj instance, and nothing plays when sound is
			// switched off.
			int index = (int)soundData[0];
			print( index );
			float pitch = soundData[1];
			float vol = soundData[2];
			GameObject go = (GameObject)Instantiate( soundObj, transform.position, Quaternion.identity );
			go.audio.clip = sounds[index];
			go.audio.pitch = pitch;
			go.audio.volume = vol;
			go.audio.Play( );
		}
	}
	
	public virtual void soundSwitcher( GameObject obj )
	{
		Texture2D tex = null;
		// Flips the sound switch, stores it as "audio" 1 or 0 in PlayerPrefs, and shows
		// speakerButtons[0] when on or [1] when off on the touched button.
		if ( !soundSwitch )
		{
			soundSwitch = true;
			PlayerPrefs.SetInt( "audio", 1 );
			music.audio.Play( );
			tex = speakerButtons[0];
		}
		else
		{
			music.audio.Pause( );
			soundSwitch = false;
			PlayerPrefs.SetInt( "audio", 0 );
			tex = speakerButtons[1];
		}
		obj.renderer.material.mainTexture = tex;
	}
	
	public virtual void MinusHealth()
	{
		// At 0 nothing happens, so extra hits after game over are ignored. At 1 the game-over
		// coroutine starts and camera zoom stops. For example, health 5 becomes 4 and slot 4 shows
		// the lost-life icon.
		if ( health == 0 )
		{
			return;
		}
		if ( health == 1 )
		{
			StartCoroutine_Auto( EndLevel( ) );
			camMove = false;
		}
		health--;
		healthObjs[health].renderer.material.mainTexture = babyXicon[1];
	}
	
	public virtual void AddHealth()
	{
		// Health is capped at 6. The life won back is icon health - 1 after the increment, the
		// one that MinusHealth marked.
		if ( health < 6 )
		{
			health++;
			healthObjs[health - 1].SetActiveRecursively( true );
			healthObjs[health - 1].renderer.material.mainTexture = babyXicon[0];
		}
	}
	
	public virtual void hitAmbulanceExplosion()
	{
		// Stuns the right body with zero force for 2 seconds and plays the dizzy effect.
		// hitAmbulance instead only weakens the force and also plays the head spin.
		ambulanceExplosionCountdown = 2;
		GameObject go = GameObject.Find( "DizzyPositionC" );
		GameObject gos = (GameObject)Instantiate( dizzy, go.transform.position, dizzy.transform.rotation );
		gos.transform.parent = go.transform;
		GameObject.Find( "ambulanceAttach" ).animation.Play( );
	}
	
	public virtual void hitPlayerExplosion()
	{
		// Zeroes the left body's drag force for 2 seconds and shows dizzy effects over both
		// figures.
		playerExplosionCountdown = 2;
		GameObject goa = GameObject.Find( "DizzyPositionA" );
		GameObject gob = GameObject.Find( "DizzyPositionB" );
		GameObject.Find( "ultrafiremanA" ).animation.Play( "hurta" );
		GameObject.Find( "ultrafiremanB" ).animation.Play( "hurtb" );
		GameObject gosa = (GameObject)Instantiate( dizzy, goa.transform.position, dizzy.transform.rotation );
		gosa.transform.parent = goa.transform;
		GameObject gosb = (GameObject)Instantiate( dizzy, gob.transform.position, dizzy.transform.rotation );
		gosb.transform.parent = gob.transform;
	}
	
	public virtual void hitAmbulance()
	{
		ambulanceHitCount = 2;
		GameObject go = GameObject.Find( "DizzyPositionC" );
		GameObject gos = (GameObject)Instantiate( dizzy, go.transform.position, dizzy.transform.rotation );
		gos.transform.parent = go.transform;
		GameObject.Find( "ambulanceAttach" ).animation.Play( );
		GameObject.Find( "ambulance" ).animation.Play( "headSpin" );
	}
	
	public virtual void hitPlayer()
	{
		playerHitCount = 2;
		GameObject goa = GameObject.Find( "DizzyPositionA" );
		GameObject gob = GameObject.Find( "DizzyPositionB" );
		GameObject.Find( "ultrafiremanA" ).animation.Play( "hurta" );
		GameObject.Find( "ultrafiremanB" ).animation.Play( "hurtb" );
		GameObject gosa = (GameObject)Instantiate( dizzy, goa.transform.position, dizzy.transform.rotation );
		gosa.transform.parent = goa.transform;
		GameObject gosb = (GameObject)Instantiate( dizzy, gob.transform.position, dizzy.transform.rotation );
		gosb.transform.parent = gob.transform;
	}
	
	public virtual void makeExplosion( Vector3 explosionInfo )
	{
		// x selects the explosions entry and y, z give the position. The effect is spawned at z
		// -20, closer to the camera than objects at z 0.
		int typ = (int)explosionInfo.x;
		Vector3 pos = new Vector3( explosionInfo.y, explosionInfo.z, -20 );
		GameObject go = (GameObject)Instantiate( explosions[typ], pos, explosions[typ].transform.rotation );
	}
	
	public virtual void makeAngel( Vector3 explosionInfo )
	{
		int typ = (int)explosionInfo.x;
		// Only y and z are used as the position, at depth 0.
		Vector3 pos = new Vector3( explosionInfo.y, explosionInfo.z, 0 );
		GameObject go = (GameObject)Instantiate( angel, pos, Quaternion.identity );
	}
	
	public virtual void makeSteam( Vector3 explosionInfo )
	{
		// The whole vector is the spawn position, and the steam is parented to the object named
		// "newpool".
		GameObject go = (GameObject)Instantiate( steam, explosionInfo, steam.transform.rotation );
		go.transform.parent = GameObject.Find( "newpool" ).transform;
	}
	
	public virtual void FingerGestures_OnFingerUp( int fingerIndex, Vector2 fingerPos, float timeHeldDown )
	{
		// Only the finger that owns a handle can release it; lifting any other finger leaves both
		// drags untouched.
		if ( rightDragging && fingerIndex == rightFingerNum )
		{
			rightDragging = false;
			rightFingerNum = 10;
			touchPoints[1].renderer.material.SetColor( "_TintColor", new Color( 0, 1, 0, 1 ) );
		}
		if ( leftDragging && fingerIndex == leftFingerNum )
		{
			leftDragging = false;
			leftFingerNum = 10;
			touchPoints[0].renderer.material.SetColor( "_TintColor", new Color( 0, 1, 0, 1 ) );
		}
	}
	
	public virtual void displayPoints( Vector3 info )
	{
		// x and y give the position and z is the number shown after a plus sign; a float with no
		// fraction, such as 50, prints as "+50".
		Vector3 pos = new Vector3( info.x, info.y, 0 );
		float numbersToDisplay = info.z;
		GameObject numDisplay = (GameObject)Instantiate( pointsDisplay, pos, Quaternion.identity );
		TextMesh numText = (TextMesh)numDisplay.GetComponent( typeof( TextMesh ) );
		numText.text = "+" + numbersToDisplay;
	}
	
	public virtual void displayBabys( Vector3 info )
	{
		Vector3 pos = new Vector3( info.x, info.y, 0 );
		float numbersToDisplay = info.z;
		GameObject numDisplay = (GameObject)Instantiate( babyDisplay, pos, Quaternion.identity );
		TextMesh numText = (TextMesh)numDisplay.GetComponent( typeof( TextMesh ) );
		numText.text = "+" + numbersToDisplay;
	}
	
	public virtual void FingerGestures_OnTap( Vector2 fingerPos, int tapCount )
	{
		GameObject go = PickObject( fingerPos );
		if ( go == null )
		{
			return;
		}
		// Start resets the round through LoadLevel(0) and then opens the iris.
		if ( go.name == "start" )
		{
			gameObject.SendMessage( "logLaunch", "blah" );
			go.renderer.material.SetColor( "_MainColor", new Color( 0, 0, 1, 1 ) );
			int firstLevel = 1;
			if ( firstLevel <= levels.Length )
			{
				LoadLevel( firstLevel - 1 );
			}
			iris.animation.Play( "irisOpen" );
		}
		if ( go.name == "RIGHT" )
		{
			PlaySound( new Vector3( 1, 1, 1 ) );
		}
		if ( go.name == "audioButton" )
		{
			soundSwitcher( go );
		}
		// Steps through helpImages. Passing the last image closes the instructions and restores
		// timeScale 1.
		if ( go.name == "nextHelp" )
		{
			helpNum++;
			if ( helpNum >= helpImages.Length )
			{
				instructions.SetActiveRecursively( false );
				Time.timeScale = 1;
			}
			else
			{
				GameObject.Find( "helpPlane" ).renderer.material.mainTexture = helpImages[helpNum];
			}
		}
		if ( go.tag == "levelButton" )
		{
			// Level buttons are named by their 1-based level number. int.Parse throws if a button
			// tagged "levelButton" has a non-numeric name, and numbers above the level count only
			// show a message.
			int levelNumber = int.Parse( go.name );
			if ( levelNumber <= levels.Length )
			{
				LoadLevel( levelNumber - 1 );
			}
			else
			{
				TextMesh lev = (TextMesh)GameObject.Find( "levelSelectText" ).GetComponent( typeof( TextMesh ) );
				lev.text = "level " + levelNumber + " does not exist";
			}
		}
		if ( go.name == "languageMenu" )
		{
			// Opening the language menu freezes time like the pause menu does.
			if ( languageMenu.active )
			{
				languageMenu.SetActiveRecursively( false );
				Time.timeScale = 1;
			}
			else
			{
				if ( !languageMenu.active )
				{
					languageMenu.SetActiveRecursively( true );
					Time.timeScale = 0;
				}
			}
		}
		if ( go.tag == "language" )
		{
			// Language buttons are named "1" to "7". Any choice closes the menu and reloads scene
			// 0 so the new language takes effect.
			if ( go.name == "1" )
			{
				LanguageManager.LoadLanguageFile( Language.Chinese );
				print( "chinese" );
			}
			if ( go.name == "2" )
			{
				LanguageManager.LoadLanguageFile( Language.English );
			}
			if ( go.name == "3" )
			{
				LanguageManager.LoadLanguageFile( Language.Greek );
			}
			if ( go.name == "4" )
			{
				LanguageManager.LoadLanguageFile( Language.Korean );
			}
			if ( go.name == "5" )
			{
				LanguageManager.LoadLanguageFile( Language.Portuguese );
			}
			if ( go.name == "6" )
			{
				LanguageManager.LoadLanguageFile( Language.Spanish );
			}
			if ( go.name == "7" )
			{
				LanguageManager.LoadLanguageFile( Language.Indonesian );
			}
			languageMenu.SetActiveRecursively( false );
			ChangeScene( 0 );
		}
	}
	
	public virtual void FingerGestures_OnFingerDragBegin( int fingerIndex, Vector2 fingerPos, Vector2 startPos )
	{
	}
	
	public virtual void OnApplicationFocus()
	{
		// Focus also comes after OnEnable has added the handlers, so they are removed first and
		// each stays subscribed once.
		OnDisable( );
		FingerGestures.OnFingerDragBegin += new FingerGestures.FingerDragBeginEventHandler( FingerGestures_OnFingerDragBegin );
		FingerGestures.OnFingerDragMove += new FingerGestures.FingerDragMoveEventHandler( FingerGestures_OnFingerDragMove );
		FingerGestures.OnFingerDragEnd += new FingerGestures.FingerDragEndEventHandler( FingerGestures_OnFingerDragEnd );
		FingerGestures.OnFingerDown += new FingerGestures.FingerDownEventHandler( FingerGestures_OnFingerDown );
		FingerGestures.OnFingerUp += new FingerGestures.FingerUpEventHandler( FingerGestures_OnFingerUp );
		FingerGestures.OnTap += new FingerGestures.TapEventHandler( FingerGestures_OnTap );
		FingerGestures.OnFingerMove += new FingerGestures.FingerMoveEventHandler( FingerGestures_OnFingerMove );
		FingerGestures.OnFingerStationary += new FingerGestures.FingerStationaryEventHandler( FingerGestures_OnFingerStationary );
		// Drag state is cleared on regaining focus, since a finger lifted while away never sent
		// its up event.
		leftDragging = false;
		rightDragging = false;
	}
	
	public virtual void OnApplicationPause()
	{
		// Clears drags and removes every handler so no touch events arrive while paused;
		// OnApplicationFocus adds them back.
		leftDragging = false;
		rightDragging = false;
		FingerGestures.OnFingerDragBegin -= new FingerGestures.FingerDragBeginEventHandler( FingerGestures_OnFingerDragBegin );
		FingerGestures.OnFingerDragMove -= new FingerGestures.FingerDragMoveEventHandler( FingerGestures_OnFingerDragMove );
		FingerGestures.OnFingerDragEnd -= new FingerGestures.FingerDragEndEventHandler( FingerGestures_OnFingerDragEnd );
		FingerGestures.OnFingerDown -= new FingerGestures.FingerDownEventHandler( FingerGestures_OnFingerDown );
		FingerGestures.OnFingerUp -= new FingerGestures.FingerUpEventHandler( FingerGestures_OnFingerUp );
		FingerGestures.OnTap -= new FingerGestures.TapEventHandler( FingerGestures_OnTap );
		FingerGestures.OnFingerMove -= new FingerGestures.FingerMoveEventHandler( FingerGestures_OnFingerMove );
		FingerGestures.OnFingerStationary -= new FingerGestures.FingerStationaryEventHandler( FingerGestures_OnFingerStationary );
	}
	
	public virtual IEnumerator coinSounds( int num )
	{
		// Plays clip 2 num times, 0.2 seconds apart, with rising pitch: 1, 1.2, 1.4 and so on.
		int jj = 0;
		while ( jj < num )
		{
			PlaySound( new Vector3( 2, 1 + jj * 0.2f, 1 ) );
			yield return new WaitForSeconds( 0.2f );
			jj++;
		}
	}
	
	public virtual void HitGround()
	{
		streak = 0;
	}
	
	public virtual IEnumerator WaitAndDie()
	{
		// Sets up the explosion clip, then after 2 seconds reloads scene 0.
		AudioClip explosion = sounds[6];
		this.audio.clip = explosion;
		this.audio.pitch = UnityEngine.Random.Range( 1.1f, 1.1f );
		yield return new WaitForSeconds( 2f );
		Application.LoadLevel( 0 );
	}
	
	public virtual GameObject PickObject( Vector2 screenPos )
	{
		// Casts from the main camera through the screen point and returns the first collider's
		// object, or null if nothing is hit.
		Ray ray = Camera.main.ScreenPointToRay( screenPos );
		RaycastHit hit = default(RaycastHit);
		if ( Physics.Raycast( ray, out hit ) )
		{
			return hit.collider.gameObject;
		}
		return null;
	}
	
	public virtual void MakeCoin( Vector3 pos )
	{
		Vector3 pos2 = new Vector3( pos.x, pos.y, 0 );
		GameObject go = (GameObject)Instantiate( coin, pos2, Quaternion.identity );
		// The integer Range excludes its high bound, so each velocity axis falls in -300..299.
		go.rigidbody.velocity = new Vector3( UnityEngine.Random.Range( -300, 300 ), UnityEngine.Random.Range( -300, 300 ), UnityEngine.Random.Range( -300, 300 ) );
	}
	
	public virtual void BabyScore( int score )
	{
		// Adds the score, refreshes the display and checks the current difficulty's threshold.
		// Score is never reset on level up, so the next threshold is compared against the running
		// total. Once difficultyLevel is capped at 5, every further score at or above
		// levelPassScores[5] calls LevelUp again.
		streak++;
		currentScore += score;
		TextMesh disScore = (TextMesh)scoreDisplay.GetComponent( typeof( TextMesh ) );
		disScore.text = "" + currentScore;
		scoreDisplay.animation.Play( );
		if ( currentScore >= levelPassScores[difficultyLevel] )
		{
			LevelUp( );
		}
	}
	
	public virtual void AddTime( int score )
	{
		// Extends the clock by score seconds and plays clip 2.
		gameTimer += score;
		timeDisplay.animation.Play( );
		PlaySound( new Vector3( 2, 1, 1 ) );
	}
	
	public virtual IEnumerator WaitAndReset()
	{
		// After 2 seconds, destroys the level and the camera that currentGameCam refers to, then
		// loads scene 0.
		yield return new WaitForSeconds( 2f );
		Destroy( level );
		Destroy( currentGameCam );
		ChangeScene( 0 );
	}
	
	public virtual void Reset()
	{
		Application.LoadLevel( 0 );
	}
	
	public virtual void emitBaby( Vector3 info )
	{
		// x selects the emitObjs prefab and y the emit spot. Unlike the timed spawns, this one
		// does not add to currentNumBabies.
		Instantiate( emitObjs[(int)info.x], emitSpots[(int)info.y].transform.position, Quaternion.identity );
	}
	
	public virtual void makeBaby( Vector3 info )
	{
		print( info );
		// Always spawns the first emitObjs prefab, launches it upward with physics on, and counts
		// it toward currentNumBabies.
		GameObject obj = (GameObject)Instantiate( emitObjs[0], info, Quaternion.identity );
		obj.rigidbody.velocity = new Vector3( UnityEngine.Random.Range( -200, 200 ), UnityEngine.Random.Range( 300, 400 ), 0 );
		obj.rigidbody.isKinematic = false;
		currentNumBabies++;
	}
	
	public virtual void LevelUp()
	{
		// Below the cap, this lights the extra fire for the old level, moves up one difficulty,
		// opens that difficulty's emit spot and loads its ranges. numObjects takes the range high
		// directly rather than a random pick, and minObjects and maxObjects keep their old values.
		if ( difficultyLevel < 5 )
		{
			extraFires[difficultyLevel].SetActiveRecursively( true );
			difficultyLevel++;
			numObjects = (int)numRange[difficultyLevel].y;
			emitSpots[difficultyLevel].SetActiveRecursively( true );
			lowEmitter = Mathf.FloorToInt( emitterRange[difficultyLevel].x );
			hiEmitter = Mathf.FloorToInt( emitterRange[difficultyLevel].y );
			lowSpeed = Mathf.FloorToInt( speedRange[difficultyLevel].x );
			hiSpeed = Mathf.FloorToInt( speedRange[difficultyLevel].y );
			minTime = timeRange[difficultyLevel].x;
			maxTime = timeRange[difficultyLevel].y;
			minObject = Mathf.FloorToInt( typeRange[difficultyLevel].x );
			maxObject = Mathf.FloorToInt( typeRange[difficultyLevel].y );
		}
		AddTime( 60 );
		// Shows the 1-based level, such as "Level 2" when difficultyLevel is 1.
		int shownLevel = difficultyLevel + 1;
		StartCoroutine_Auto( Announce( "Level " + shownLevel, 1 ) );
		// Every object tagged "rock" is removed and uncounted one by one, keeping currentNumBabies
		// in step.
		GameObject[] babys = GameObject.FindGameObjectsWithTag( "rock" );
		foreach ( GameObject go in babys )
		{
			Destroy( go );
			MinusBaby( );
		}
	}
	
	public virtual void DestroyWithTag( string tag )
	{
		GameObject[] offenders = GameObject.FindGameObjectsWithTag( tag );
		foreach ( GameObject go in offenders )
		{
			Destroy( go );
		}
	}
	
	public virtual void MinusBaby()
	{
		currentNumBabies--;
	}
	
	public virtual void MakeDeadBaby( Vector3 info )
	{
		GameObject dbaby = (GameObject)Instantiate( explosions[1], info, explosions[1].transform.rotation );
		dbaby.rigidbody.velocity = new Vector3( UnityEngine.Random.Range( -500, 500 ), UnityEngine.Random.Range( -500, 500 ), UnityEngine.Random.Range( -500, 500 ) );
		dbaby.rigidbody.AddTorque( new Vector3( UnityEngine.Random.Range( -10, 10 ), UnityEngine.Random.Range( -15, 15 ), UnityEngine.Random.Range( -15, 15 ) ) );
	}
	
	public virtual void BloodEmit( Vector3 info )
	{
		GameObject go = (GameObject)Instantiate( bloodSpray, info, bloodSpray.transform.rotation );
		go.transform.eulerAngles = new Vector3( UnityEngine.Random.Range( 0, 360 ), UnityEngine.Random.Range( 0, 360 ), UnityEngine.Random.Range( 0, 360 ) );
		PlaySound( new Vector3( 10, UnityEngine.Random.Range( 0.6f, 1.4f ), UnityEngine.Random.Range( 0.1f, 0.3f ) ) );
	}
	
	public virtual IEnumerator Dead()
	{
		// Stops GameUpdate at once, then after 1 second tears down the level and camera and loads
		// scene 0.
		gameOn = false;
		yield return new WaitForSeconds( 1 );
		Destroy( level );
		Destroy( currentGameCam );
		ChangeScene( 0 );
	}
	
	public virtual void GameOn()
	{
		// The only place in this class that sets gameOn, so neither timers nor spawning run until
		// it is called.
		gameOn = true;
	}
	
	public virtual IEnumerator EndLevel()
	{
		// The sequence is: log the score, vibrate, show "GAME OVER" for 2 seconds, close the iris,
		// and wait 0.65 seconds for it to finish. The score and any new high score are then saved
		// before scene 3 loads. GetInt returns 0 when "HiScore" was never stored.
		GameObject.Find( "!_DO_NOT_DESTROY" ).SendMessage( "logScore", currentScore );
		Handheld.Vibrate( );
		StartCoroutine_Auto( Announce( "GAME OVER", 2 ) );
		yield return new WaitForSeconds( 2f );
		iris.animation.Play( "irisClose" );
		yield return new WaitForSeconds( 0.65f );
		PlayerPrefs.SetInt( "currentScore", currentScore );
		gameOn = false;
		int hiScore = PlayerPrefs.GetInt( "HiScore" );
		if ( currentScore > hiScore )
		{
			PlayerPrefs.SetInt( "HiScore", currentScore );
		}
		Application.LoadLevel( 3 );
	}
	
	public virtual void ChangeScene( int sceneNum )
	{
		// Destroys the current scene and level before adding scenes[sceneNum] at the origin.
		sceneNumber = sceneNum;
		Destroy( sceneLoaded );
		Destroy( level );
		sceneLoaded = (GameObject)Instantiate( scenes[sceneNumber], new Vector3( 0, 0, 0 ), Quaternion.identity );
	}
	
	public virtual void HideMenus()
	{
		pauseMenu.SetActiveRecursively( false );
	}
	
	public virtual void LoadLevel( int levelNum )
	{
		// Clears leftover spawned objects and extra fires, then resets the round: difficulty 0, 90
		// seconds, no score and 5 lives. Any previous scene and level are replaced by
		// levels[levelNum]. StartLevel runs last because it reads the difficultyLevel just reset.
		currentLevel = levelNum;
		DestroyWithTag( "baby" );
		DestroyWithTag( "blood" );
		DestroyWithTag( "sound" );
		DestroyWithTag( "deadBaby" );
		DestroyWithTag( "blood" );
		for ( int i = 0; i < extraFires.Length; i++ )
		{
			extraFires[i].SetActiveRecursively( false );
		}
		streak = 0;
		currentNumBabies = 0;
		difficultyLevel = 0;
		gameTimer = 90;
		babyScore = 0;
		currentScore = 0;
		health = 5;
		Destroy( sceneLoaded );
		Destroy( level );
		level = (GameObject)Instantiate( levels[levelNum], new Vector3( 0, 0, 0 ), Quaternion.identity );
		HideMenus( );
		currentGameCam = gameCam;
		game.SetActiveRecursively( true );
		upObj.SetActiveRecursively( true );
		collapseSmoke.SetActiveRecursively( false );
		iris.animation.Play( "irisOpen" );
		TextMesh scoreNum = (TextMesh)scoreDisplay.GetComponent( typeof( TextMesh ) );
		scoreNum.text = "" + currentScore;
		camMove = true;
		StartLevel( );
	}
	
	public virtual IEnumerator WaitFor( float howLong )
	{
		yield return new WaitForSeconds( howLong );
	}
	
	public virtual IEnumerator Announce( string txt, float howLong )
	{
		// Shows a copy of the announce prefab for howLong seconds and then removes it. The extra
		// 0.2 seconds only delays a caller that waits on this coroutine.
		GameObject announcement = (GameObject)Instantiate( announce, announce.transform.position, Quaternion.identity );
		TextMesh myText = (TextMesh)announcement.GetComponent( typeof( TextMesh ) );
		myText.text = txt;
		yield return new WaitForSeconds( howLong );
		Destroy( announcement );
		yield return new WaitForSeconds( 0.2f );
	}
	
	public virtual IEnumerator Announceb( string txt )
	{
		// The same as Announce with a fixed display time of 1.5 seconds.
		GameObject announcement = (GameObject)Instantiate( announce, announce.transform.position, Quaternion.identity );
		TextMesh myText = (TextMesh)announcement.GetComponent( typeof( TextMesh ) );
		myText.text = txt;
		yield return new WaitForSeconds( 1.5f );
		Destroy( announcement );
		yield return new WaitForSeconds( 0.2f );
	}
	
	public virtual void StartLevel()
	{
		// Copies the current difficulty's ranges into the working fields used by GameUpdate.
		// numObjects is an integer Range, so it falls from minObjects to maxObjects-1, or equals
		// minObjects when the two are the same.
		lowEmitter = Mathf.FloorToInt( emitterRange[difficultyLevel].x );
		hiEmitter = Mathf.FloorToInt( emitterRange[difficultyLevel].y );
		lowSpeed = Mathf.FloorToInt( speedRange[difficultyLevel].x );
		hiSpeed = Mathf.FloorToInt( speedRange[difficultyLevel].y );
		minTime = timeRange[difficultyLevel].x;
		maxTime = timeRange[difficultyLevel].y;
		minObject = Mathf.FloorToInt( typeRange[difficultyLevel].x );
		maxObject = Mathf.FloorToInt( typeRange[difficultyLevel].y );
		minObjects = Mathf.FloorToInt( numRange[difficultyLevel].x );
		maxObjects = Mathf.FloorToInt( numRange[difficultyLevel].y );
		numObjects = UnityEngine.Random.Range( minObjects, maxObjects );
	}
}
