/*
 * Plays a looping background music clip and fades its volume in or out every frame. Start creates
 * the AudioSource, so Update depends on Start having run first. Each frame, Update picks a fade
 * direction from the game state stat and the pause flag, and steps a shared fadeState factor
 * toward 1 or 0. It multiplies that factor by the music volume preference to get the volume. At
 * zero volume playback stops, and it resumes once the volume rises again. On a dedicated server
 * the clip is unloaded and the object is destroyed.
 */
using UnityEngine;

public class BackgroundMusicMono : SingletonMonoBehaviour<BackgroundMusicMono>
{
    public AudioClip backgroundMusicClip;

    private enum EnumAudioState
    {
        eOff,
        eFadingIn,
        eFadingOut
    };

    private EnumAudioState state;

    /// <summary>
    /// Fade factor in the range 0 to 1; the fade-in and fade-out durations below are in seconds for
    /// a full 0 to 1 sweep.
    /// </summary>
    private float fadeState;
    private float fadeInSeconds = 3f;
    private float fadeOutSeconds = 3f;

    private AudioSource audioSource;

    protected void Start()
    {
        // Setup global options
        AudioListener.volume = Mathf.Min(GamePrefs.GetFloat(EnumGamePrefs.OptionsOverallAudioVolumeLevel), 1.0f);

        // Initialize the sound player
        audioSource = gameObject.AddComponent<AudioSource>();
        // The fade starts at 0.1, so reaching full level takes 0.9 × 3 = 2.7 seconds instead of 3.
        audioSource.volume = fadeState = 0.1f;
        audioSource.clip = backgroundMusicClip;
        audioSource.loop = true;

        // Start playing the clip
        audioSource.Play();

        state = EnumAudioState.eFadingIn;

        // Setup sound to be localized to the first audio listener in the scene (should be the local player)
        AudioListener[] audioListeners = FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
        // The object moves once, to the first enabled listener found; it does not follow that
        // listener afterwards.
        for (int i = 0; i < audioListeners.Length; i++)
        {
            if (audioListeners[i].enabled)
            {
                gameObject.transform.position = audioListeners[i].transform.position;
                break;
            }
        }            
    }

    // Update is called once per frame
    protected void Update()
    {
        int gameState = GameStats.GetInt(EnumGameStats.GameState);

        // Destroy takes effect at the end of the frame, so this branch only needs to run once.
        if (GameManager.IsDedicatedServer)
        {
            Resources.UnloadAsset( audioSource.clip );
            Destroy(gameObject);
        }
        else
        {
            // Fading out happens only when the stat equals 1 and the game is not paused; any other
            // value, or a pause, fades in.
            if (gameState == 1)
            {
                if (!GameManager.Instance.IsPaused())
                {
                    state = EnumAudioState.eFadingOut;
                }
                else
                {
                    state = EnumAudioState.eFadingIn;
                }
            }
            else
            {
                state = EnumAudioState.eFadingIn;
            }

            if (state == EnumAudioState.eFadingIn)
            {
                if (fadeState < 1.0f)
                {
                    // At 60 fps deltaTime is about 0.0167, so each frame adds about 0.0056.
                    fadeState += (Time.deltaTime / fadeInSeconds);
                }
            }
            else if (state == EnumAudioState.eFadingOut)
            {
                if (fadeState > 0f)
                {
                    fadeState -= (Time.deltaTime / fadeOutSeconds);
                }
            }

            // Removes overshoot from the last step, e.g. 0.998 + 0.0056 becomes 1.
            fadeState = Mathf.Clamp01(fadeState);

            // For example, a preference of 0.5 at fadeState 0.4 gives a volume of 0.2. Preferences
            // above 1 still cap at 1.
            audioSource.volume = Mathf.Clamp01(GamePrefs.GetFloat(EnumGamePrefs.OptionsMusicVolumeLevel) * fadeState);

            // Stopping at zero volume and calling Play when volume returns means the clip restarts
            // from its beginning after a full fade-out.
            if (audioSource.isPlaying && audioSource.volume <= 0)
            {
                audioSource.Stop();
            }
            else if (!audioSource.isPlaying)
            {
                if (audioSource.volume > 0f)
                {
                    audioSource.Play();
                }
            }
        }
    }
}
