/*
 * Plays the game's sound effects on this object's AudioSource when the SoundStatus preference
 * allows.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoundController : MonoBehaviour
{
    public List<AudioClip> AudiosOfGame = new List<AudioClip>();
    public void SoundManageMethod()
    {
        if (PlayerPrefs.GetInt("SoundStatus") == 0)
        {
            gameObject.GetComponent<AudioSource>().volume = 0;
        }
        else
        {
            gameObject.GetComponent<AudioSource>().volume = 1;
        }
    }
    public void SetSoundClips(AudioClip CurrentClip)
    {
        // Plays only when SoundStatus is exactly 1; an unset key reads 0, so sound stays off until
        // 1 is stored.
        if (PlayerPrefs.GetInt("SoundStatus") == 1)
        {
            gameObject.GetComponent<AudioSource>().PlayOneShot(CurrentClip);
        }
    }
}
