/*
 * Whenever enabled, deactivates its own object and all of its children.
 */
using UnityEngine;

[System.Serializable]
public class hideonenable : MonoBehaviour {
    public virtual void OnEnable() {
        gameObject.SetActiveRecursively(false);
    }

    public virtual void Update() {
    }
}
