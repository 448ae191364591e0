using UnityEngine;

/// <summary>
/// Eases this object toward cx every frame.
/// </summary>
[System.Serializable]
public class gotoobj : MonoBehaviour {
    public GameObject cx;

    public virtual void Start() {
    }

    public virtual void Update() {
        ((Component)(this)).transform.position = Vector3.Lerp(((Component)(this)).transform.position, cx.transform.position, Time.deltaTime * 2);
    }
}
