/*
 * Counts time from start and, once it passes two seconds, loads scene index 1.
 */
using UnityEngine;

[System.Serializable]
public class loadgame : MonoBehaviour {
    public float timer;
    public bool loaded;
    public GameObject loading;
    public GameObject iris;

    public virtual void Start() {
    }

    public virtual void Update() {
        timer += Time.deltaTime;
        // Setting loaded first means the load is requested only once even though the timer keeps
        // growing.
        if (timer > 2 && !loaded) {
            loaded = true;
            Application.LoadLevel(1);
        }
        if (loaded && Application.isLoadingLevel) {
        }
    }

    public virtual void irisWipe() {
    }
}
