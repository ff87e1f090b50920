/*
 * Swaps the clip on this object's AudioSource and restarts it. Change plays the gameplay track,
 * and PlaySound plays the sound MainMenu starts its countdown with.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioClip playMusic;
    public AudioClip goSound;

    public void Change()
    {
        GetComponent<AudioSource>().clip = playMusic;
        GetComponent<AudioSource>().Play();
    }

    public void PlaySound()
    {
        GetComponent<AudioSource>().clip = goSound;
        GetComponent<AudioSource>().Play();
    }
}
