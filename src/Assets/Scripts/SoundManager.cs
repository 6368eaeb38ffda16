using UnityEngine;

public class SoundManager : MonoBehaviour
{

    public static AudioSource audioSource;

    // Use this for initialization
    void Start()
    {
        // play() needs this Start to have run first, since audioSource is only set here.
        audioSource = gameObject.AddComponent<AudioSource>();
    }

	public static void play(AudioClip clip, float volume = 0.5f, float pitch = 1.0f)
    {
        // Pitch is set even with sound off and stays for later clips.
        audioSource.pitch = pitch;

        if (Global.isSound == true)
            audioSource.PlayOneShot(clip, volume);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
