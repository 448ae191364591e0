/*
 * Each physics step, animates two jointed figures and a tramp object from the rigidbody's
 * horizontal velocity, sine wobble and device tilt. The x-part of velocity drives both figures'
 * idle animation speeds and feeds an accumulated speed that is clamped and decays toward zero.
 * That speed tilts the root joints and the tramp.
 */
using UnityEngine;

[System.Serializable]
public class rightGuyMove : MonoBehaviour {
    public GameObject follow;
    public string objToFollow;
    public float speed;
    public Vector3 oldPos;
    public GameObject Aroot;
    public GameObject ALegs;
    public GameObject Atorso;
    public GameObject Broot;
    public GameObject BLegs;
    public GameObject Btorso;
    public GameObject tramp;
    public virtual void Start() {
        follow = GameObject.Find(objToFollow);
    }

    public virtual void FixedUpdate() {
        Vector3 vel = rigidbody.velocity;
        var magnitude = Vector3.Magnitude(vel);
        // velocity ends up as 0.04 × vel.x: a velocity of (10, 5, 0) gives 0.4; a zero velocity
        // normalizes to zero and gives 0.
        float len = magnitude * 0.04f;
        var direction = Vector3.Normalize(vel);
        float velocity = len * direction.x;
        // The clamp runs before the decay and the add below, so speed can pass ±300 by one step's
        // velocity until the next step clamps it.
        if (speed > 300) speed = 300;
        if (speed < -300) speed = -300;
        speed = Mathf.Lerp(speed, 0, Time.deltaTime * 3);
        // Different sine frequencies keep the A and B parts out of phase with each other.
        float rightFoot = (Mathf.Sin(Time.time * 7)) * 4;
        float leftFoot = (Mathf.Sin(Time.time * 6)) * 4;
        float rightLeg = (Mathf.Sin(Time.time * 12)) * 4;
        float leftLeg = (Mathf.Sin(Time.time * 11)) * 4;
        float rightThigh = (Mathf.Sin(Time.time * 1)) * 15;
        float leftThigh = (Mathf.Sin(Time.time * 1 + 4.4f)) * 15;
        AnimationState aThigh = ALegs.animation["idle"];
        AnimationState bThigh = BLegs.animation["idle"];
        // The two figures get opposite signs, so moving right plays A's idle backward and B's
        // forward.
        aThigh.speed = (-velocity * 0.1f + rightLeg * 0.06f);
        bThigh.speed = (velocity * 0.1f + leftLeg * 0.06f);
        speed += velocity;
        // A speed of 100 tilts each calf by −6 degrees on top of its wobble.
        float calfRightThigh = rightFoot + (-speed * 0.06f);
        float calfLeftThigh = leftFoot + (-speed * 0.06f);
        // apply them, finally.
        Aroot.transform.localRotation = Quaternion.Euler(new Vector3(90, 180, calfRightThigh));
        Broot.transform.localRotation = Quaternion.Euler(new Vector3(90, 180, calfLeftThigh));
// chest
        Atorso.transform.localRotation = Quaternion.Euler(new Vector3((-Input.acceleration.y * 180) + calfRightThigh * 0.6f, rightThigh, 0));
        Btorso.transform.localRotation = Quaternion.Euler(new Vector3((-Input.acceleration.y * 180) + calfLeftThigh * 0.6f, leftThigh, 0));
        // Slerps toward a target roll from speed and tilt at a rate of 5 × deltaTime, smoothing
        // sudden changes.
        tramp.transform.localRotation = Quaternion.Slerp(tramp.transform.localRotation, Quaternion.Euler(new Vector3(90, 180, ((speed * 0.03f) + Input.acceleration.y * 40))), Time.deltaTime * 5);
        Vector3 pos = rigidbody.transform.position;
        if (transform.position.x < -100) {
        }
    }

    public virtual void OnCollisionEnter(Collision obj) {
    }
}
