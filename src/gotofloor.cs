/*
 * Pins the object's y position to height every frame, leaving x and z unchanged.
 */
using UnityEngine;

[System.Serializable]
public class gotofloor : MonoBehaviour {
    public float height;

    public virtual void Start() {
    }

    public virtual void Update() {
        Vector3 pos = transform.position;
        transform.position = new Vector3(pos.x, height, pos.z);
    }
}
