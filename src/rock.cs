/*
 * Attaches a behaviour that does no work at startup or per frame.
 */
using UnityEngine;

[System.Serializable]
public class rock : MonoBehaviour {
    public virtual void Start() {
    }

    public virtual void Update() {
    }
}
