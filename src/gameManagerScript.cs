/*
 * Runs the game's scene flow: Start shows scene 1, LoadLevel swaps the shown scene for a camera
 * copy, a level and a vehicle and starts the timer, and the Dead and EndLevel coroutines tear
 * these down and show scene 3. While gameOn is set, each frame adds to the timer and moves the
 * camera copy onto CARBODY. Stationary finger touches are raycast from the main camera, and the
 * named object hit either changes scene or sends a message to the vehicle, so those controls need
 * a level loaded first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class gameManagerScript : MonoBehaviour {
    public GameObject gameCam;
    public GameObject gameCamCopy;
    /// <summary>
    /// Indexed by scene number; indices 1 and 3 are used here, so the array needs at least four
    /// entries.
    /// </summary>
    public GameObject[] scenes;
    public int sceneNumber;
    public GameObject sceneLoaded;
    public float gameTimer;
    public GameObject gameTimerText;
    public GameObject[] vehicles;
    public GameObject vehicle;
    public GameObject[] levels;
    public GameObject level;
    public bool gameOn;
    public GameObject explosion;
    public AudioClip winSound;
    public virtual void Start() {
        ChangeScene(1);
        string[] x = QualitySettings.names;
    }

    // Update is called once per frame
    public virtual void Update() {
        // Nothing is timed or followed until StartLevel sets gameOn.
        if (gameOn) GameUpdate();
    }

    public virtual void GameUpdate() {
        gameTimer += Time.deltaTime;
        // Looked up by name every frame; if no CARBODY exists, Find returns null and the next
        // access throws.
        gameCamCopy.transform.position = GameObject.Find("CARBODY").transform.position;
    }

    public virtual void  StartLevel() {
        gameTimer = 0;
        gameOn = true;
    }

    public virtual IEnumerator  Dead() {
        yield return new WaitForSeconds(1);
        gameOn = false;
        Destroy(vehicle);
        // Destroy is deferred to the end of the frame, so the vehicle's position can still be read
        // here for the explosion.
        Instantiate(this.explosion, vehicle.transform.position, Quaternion.identity);
        yield return new WaitForSeconds(1);
        Destroy(level);
        Destroy(gameCamCopy);
        ChangeScene(3);
    }

    public virtual IEnumerator  EndLevel() {
        yield return new WaitForSeconds(2);
        // gameOn stays true until below, so gameTimer keeps counting through the two-second wait.
        int timeInt = (int)gameTimer;
        var timeText = GameObject.Find("timeAmountText");
        ((TextMesh)timeText.GetComponent(typeof(TextMesh))).text = "" + timeInt;
        gameOn = false;
        // Needs an AudioSource on this object.
        audio.clip = winSound;
        audio.Play();
        yield return new WaitForSeconds(2);
        Destroy(vehicle);
        Destroy(level);
        Destroy(gameCamCopy);
        ChangeScene(3);
    }

    public virtual void ChangeScene(int sceneNum) {
        sceneNumber = sceneNum;
        Destroy(sceneLoaded);
        // sceneNum must be a valid index into scenes.
        sceneLoaded = (GameObject)Instantiate(scenes[sceneNumber], new Vector3(0, 0, 0), Quaternion.identity);
    }

    public virtual void LoadLevel(int levelNum) {
        Destroy(sceneLoaded);
        gameCamCopy = (GameObject)Instantiate(gameCam, new Vector3(0, 0, 0), Quaternion.identity);
        level = (GameObject)Instantiate(levels[levelNum], new Vector3(0, 0, 0), Quaternion.identity);
        // Found only after the level is instantiated, so the level prefab must contain an object
        // named LevelStart.
        Vector3 vehiclePos = GameObject.Find("LevelStart").transform.position;
        vehicle = (GameObject)Instantiate(vehicles[0], vehiclePos, Quaternion.identity);
        StartLevel();
    }

    public virtual void OnEnable() {
        FingerGestures.OnFingerStationary += new FingerGestures.FingerStationaryEventHandler(FingerGestures_OnFingerStationary);
    }

    public virtual void OnDisable() {
        // Pairs with the subscription in OnEnable so a disabled manager gets no touch events.
        FingerGestures.OnFingerStationary -= new FingerGestures.FingerStationaryEventHandler(FingerGestures_OnFingerStationary);
    }

    public virtual void FingerGestures_OnFingerStationary(int fingerIndex, Vector2 fingerPos, float elapsedTime) {
        GameObject obj = PickObject(fingerPos);
        // Each name is checked on its own; go, forward and backward need vehicle to be set by
        // LoadLevel.
        if (obj != null && obj.name == "start") ChangeScene(3);
        if (obj != null && obj.name == "go") {
            print("gas");
            vehicle.SendMessage("AddGas");
        }
        if (obj != null && obj.name == "forward") {
            print("forward");
            vehicle.SendMessage("Forward");
        }
        if (obj != null && obj.name == "backward") {
            print("backward");
            vehicle.SendMessage("Backward");
        }
    }

    public virtual GameObject PickObject(Vector2 screenPos) {
        GameObject cam = GameObject.FindWithTag("MainCamera");
        Ray ray = cam.camera.ScreenPointToRay(new Vector3(screenPos.x, screenPos.y));
        RaycastHit hit = default(RaycastHit);
        // Returns null when the ray hits no collider, otherwise the object of the nearest hit.
        return !Physics.Raycast(ray, out hit) ? null : hit.collider.gameObject;
    }
}
