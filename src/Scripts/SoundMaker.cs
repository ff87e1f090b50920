/*
 * Plays sounds[i] once through the attached AudioSource with pitch randomized within 0.2 of 1.
 */
using UnityEngine;

public class SoundMaker : MonoBehaviour {
    public AudioClip[] sounds;

    public void PlaySound(int i) {
        GetComponent<AudioSource>().pitch = 1;
        GetComponent<AudioSource>().pitch += Random.Range(-0.2f, 0.2f);
        GetComponent<AudioSource>().PlayOneShot(sounds[i]);
    }
}
