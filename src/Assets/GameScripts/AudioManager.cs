using System;
using UnityEngine;
using UnityEngine.UI;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    /// <summary>
    /// Awake runs before any Start, so every Sound has its AudioSource before GameManager.Start
    /// plays the menu music.
    /// </summary>
    void Awake()
    {

        //adds components to the game object as defined in the sounds list
        foreach (Sound sound in sounds)
        {
            sound.source = gameObject.AddComponent<AudioSource>();
            sound.source.clip = sound.clip;

            sound.source.volume = sound.volume;
            sound.source.pitch = sound.pitch;
            sound.source.loop = sound.loop;
        }

    }

    public void Play (string name)
    {
        //get the sound from name and play it
        Sound s = Array.Find(sounds, sound => sound.name == name);
        // The name must match a Sound entry exactly. Otherwise Array.Find returns null and reading
        // its source throws.
        s.source.Play();
    }

    public void Stop(string name)
    {
        //get the sound from name and pause it
        Sound s = Array.Find(sounds, sound => sound.name == name);
        s.source.Pause();
    }
    public bool IsItPlaying (string name, bool isPlaying)
    {
        Sound s = Array.Find(sounds, sound => sound.name == name);
        
        if (s.source.isPlaying)
        {
            return true;
        }
        else
        {
            return false;
        }
        
    }
}
