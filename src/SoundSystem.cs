using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using AdmobAdLib;

public class SoundSystem : MonoBehaviour {

    /// <summary>
    /// One shared source; PlayOneShot layers clips, so a click never cuts off a swipe.
    /// </summary>
    public AudioSource Audio;
    public AudioClip ButtonPress;
    public AudioClip SwipeSound;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    
	}


    public void PlayClick()
    {
        Audio.PlayOneShot(ButtonPress);
    }

    public void PlaySwipe()
    {
        Audio.PlayOneShot(SwipeSound);
    }
}
