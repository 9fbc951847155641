/*
 * Gives each configured AudioFile its own AudioSource and plays, stops or queries them by clip
 * name. Awake creates the sources, so Play, StopAll and IsPlaying need it to have run first. Start
 * then schedules the entry named "Theme".
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

[Serializable]
public class AudioFile
{
    public string clipName;
    public AudioClip clip;
    [HideInInspector] public AudioSource source;
    [Range(0f, 1f)] public float clipVolume = .5f;
    [Range(0f, 3f)] public float clipPitch = 1f;
    public bool isLooping;
}

public class AudioManager : MonoBehaviour
{
    public AudioFile[] sounds;
    [SerializeField] private float themePlayDelay;

    private void Awake()
    {
        foreach (AudioFile audioFile in sounds)
        {
            // The settings are copied once at this point, so later edits to clipVolume or
            // clipPitch do not reach the source.
            audioFile.source = gameObject.AddComponent<AudioSource>();
            audioFile.source.clip = audioFile.clip;
            audioFile.source.volume = audioFile.clipVolume;
            audioFile.source.pitch = audioFile.clipPitch;
            audioFile.source.loop = audioFile.isLooping;
        }
    }

    private void Start()
    {
        Invoke("PlayTheme", themePlayDelay);
    }

    private void PlayTheme()
    {
        Play("Theme");
    }

    public void Play( string soundName)
    {
        // Names must match exactly and the first match wins; with no match Array.Find returns null
        // and the next line throws.
        AudioFile audioFileToPlay = Array.Find(sounds, audioFile => audioFile.clipName == soundName);
        audioFileToPlay.source.Play();
    }

    public void StopAll()
    {
        foreach (AudioFile audioFile in sounds)
        {
            audioFile.source.Stop();
        }
    }

    public bool IsPlaying(string soundName)
    {
        AudioFile audioFileToPlay = Array.Find(sounds, audioFile => audioFile.clipName == soundName);
        Debug.Log(audioFileToPlay.source.isPlaying);
        return audioFileToPlay.source.isPlaying;
    }
}
