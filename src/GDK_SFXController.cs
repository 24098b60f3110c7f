using UnityEngine;

/// <summary>
/// Plays the game's sounds and menu music. One for the whole game: kept across scenes, and a second
/// copy destroys itself.
/// </summary>
public class GDK_SFXController : MonoBehaviour {
    public static GDK_SFXController Instance;

    [SerializeField] private AudioClip[] Clips; //One clip per SoundType, in the enum's order.

    private AudioSource SFXSource; //Plays effects once.
    private AudioSource MusicSource; //Loops the music.

    /// <summary>
    /// Awake method.
    /// </summary>
    private void Awake() {
        if (Instance != null && Instance != this) {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
        SFXSource = gameObject.AddComponent<AudioSource>();
        MusicSource = gameObject.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Method to play the clip of a sound once.
    /// </summary>
    public void PlaySingleSFX(SoundType sound) {
        SFXSource.PlayOneShot(Clips[(int)sound]);
    }

    /// <summary>
    /// Method to loop the clip of a sound as music. Music already playing that clip goes on.
    /// </summary>
    public void PlayMusicLoop(SoundType sound) {
        AudioClip clip = Clips[(int)sound];
        if (MusicSource.clip == clip && MusicSource.isPlaying) {
            return;
        }
        MusicSource.clip = clip;
        MusicSource.loop = true;
        MusicSource.Play();
    }
}
