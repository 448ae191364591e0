/*
 * Eases the object toward cx each frame, closing about 2 × deltaTime of the remaining gap.
 */
using UnityEngine;

[System.Serializable]
public class gotoobj : MonoBehaviour {
    public GameObject cx;

    public virtual void Start() {
    }

    public virtual void Update() {
        transform.position = Vector3.Lerp(transform.position, cx.transform.position, Time.deltaTime * 2);
    }
}
