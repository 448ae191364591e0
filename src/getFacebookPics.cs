/*
 * Logs into Facebook on Android through the Prime31 plugin, requests the user's "me" graph and
 * shows their small profile picture on an object's material. Start either requests the profile at
 * once when a session is valid or logs in, and the session-opened event then makes the same
 * request. The graph result goes to facebookReceivedCustomRequest, which builds the picture URL
 * from the id and starts the download coroutine. Progress is written as status text to objects
 * named a, b and c.
 */
using UnityEngine;
using System.Collections;
using Prime31;

[System.Serializable]
public class getFacebookPics : MonoBehaviour {
    /// <summary>
    /// Holds the built URL string and is cast back to string for the download.
    /// </summary>
    public object fbURL;
    public string urlPrefix = "http://graph.facebook.com/";
    public string urlPostfix = "/picture?type=small";
    public GUITexture facebookTexture;
    /// <summary>
    /// Stays set after the first picture is loaded, so later download coroutines skip the loop.
    /// </summary>
    public bool retrievingProfilePicture;

    public virtual void Start() {
        FacebookAndroid.init();
        // Both handlers are added on every Start and removed in OnDestroy.
        FacebookManager.sessionOpenedEvent += new System.Action(facebookLogin);
        FacebookManager.graphRequestCompletedEvent += new System.Action<object>(facebookReceivedCustomRequest);
        if (FacebookAndroid.isSessionValid()) {
            ((TextMesh)GameObject.Find("c").GetComponent(typeof(TextMesh))).text = "trying to get pics";
            Debug.Log("Already logged into facebook");
            getUsersFacebookProfile();
        }
        else {
            ((TextMesh)GameObject.Find("c").GetComponent(typeof(TextMesh))).text = "logging in";
            string[] arr = new string[] {"email","user_birthday"};
            FacebookAndroid.loginWithReadPermissions(arr);
        }
    }

    public virtual void OnDestroy() {
        FacebookManager.sessionOpenedEvent -= new System.Action(facebookLogin);
        FacebookManager.graphRequestCompletedEvent -= new System.Action<object>(facebookReceivedCustomRequest);
    }

    public virtual void facebookLogin() {
        ((TextMesh)GameObject.Find("c").GetComponent(typeof(TextMesh))).text = "logged in";
        Debug.Log("Successfully logged into facebook");
        getUsersFacebookProfile();
    }

    public virtual void getUsersFacebookProfile() {
        Facebook.instance.graphRequest("me", HTTPVerb.GET, new System.Action<object>(facebookReceivedCustomRequest));
        ((TextMesh)GameObject.Find("c").GetComponent(typeof(TextMesh))).text = "graph requested";
    }

    public virtual void facebookReceivedCustomRequest(object obj) {
        ((TextMesh)GameObject.Find("c").GetComponent(typeof(TextMesh))).text = "graph requesteda";
        // Assumes the response is a Hashtable; any other type throws InvalidCastException.
        System.Collections.Hashtable result = (System.Collections.Hashtable)obj;
        ((TextMesh)GameObject.Find("c").GetComponent(typeof(TextMesh))).text = "graph requestedb";
        // The loop body ignores entry, so for a result with n keys the same id is read n times and
        // n download coroutines are started.
        foreach (object entry in result) {
            ((TextMesh)GameObject.Find("c").GetComponent(typeof(TextMesh))).text = "graph requestedc";
            string id = result["id"].ToString();
            // Concatenates prefix, id and postfix into the picture request URL.
            fbURL = urlPrefix + id + urlPostfix;
            ((TextMesh)GameObject.Find("b").GetComponent(typeof(TextMesh))).text = "" + id;
            StartCoroutine_Auto(getUserFacebookProfilePicture());
        }
    }

    public virtual IEnumerator getUserFacebookProfilePicture() {
        int count = 0;
        // The flag is set at the end of the first pass, so this loop downloads at most once per
        // coroutine.
        while (!retrievingProfilePicture) {
            WWW www = new WWW((string)fbURL);
            yield return www;
            ((TextMesh)GameObject.Find("a").GetComponent(typeof(TextMesh))).text = "zzzzzzzzzz" + fbURL;
            // LoadImageIntoTexture resizes the texture to the image, so 4x4 is only a starting
            // size.
            Texture2D tex = new Texture2D(4, 4);
            www.LoadImageIntoTexture(tex);
            GameObject.Find("3").renderer.material.mainTexture = tex;
            retrievingProfilePicture = true;
        }
        Debug.Log("Retrieved the users facebook profile picture :)");
    }
}
