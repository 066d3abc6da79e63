/*
 * Plays the menu or level music and one-shot effects through one shared instance. The music
 * follows level changes: when no level id is given it plays menu music, otherwise it plays level
 * music. Winning while level music plays switches back to menu music.
 */
using UnityEngine;

public class UISounds : MonoBehaviour {

    [SerializeField] AudioClip buttonClickSound;
    [SerializeField] AudioClip menuSound;
	[SerializeField] AudioClip levelSound;
    [SerializeField] AudioSource effectSource;
    [SerializeField] AudioSource musicSource;
    AudioClip prev = null;
	/// <summary>
	/// Holds the first instance that wakes. Later instances do not replace it until it is
	/// destroyed.
	/// </summary>
	static UISounds i;

	// Use this for initialization
	void Awake () {
        if (i == null)
            i = this;

        GameController.ActionUpdateCurrId += HandleUpdateCurrId;
        PlayerController.WinAction += HandleWin;

        // Passing null as the level id starts the menu music right away.
        HandleUpdateCurrId(null, null);

	}

    void HandleWin()
    {
        if (prev == levelSound)
        {
            PlayMusic(menuSound);
        }
    }

    void OnDestroy()
    {
        if (i == this)
            i = null;

        GameController.ActionUpdateCurrId -= HandleUpdateCurrId;
        PlayerController.WinAction -= HandleWin;
	}

    void HandleUpdateCurrId(int? arg1, int? arg2)
    {
        // Menu music is played without override, so reopening the menu keeps it playing. Level
        // music always restarts, even when it is already the current clip.
        AudioClip clip = arg2 == null ? menuSound : levelSound;
        PlayMusic(clip, clip != menuSound);	
    }

    void PlayMusic(AudioClip clip, bool canOverride = false)
    {
        // The previous clip is remembered so that a repeated request for the same clip does not
        // restart it.
        if (clip == prev && !canOverride)
            return;
        
        prev = clip;
        musicSource.clip = clip;
        if (musicSource != null)
            musicSource.Stop();
        if (musicSource != null && clip != null && musicSource != null)
            musicSource.Play();
    }

    public void Click()
    {

        // The click uses this object's click clip but plays it through the shared instance's
        // effect source.
        if (i != null && i.effectSource != null && buttonClickSound != null) i.effectSource.PlayOneShot(buttonClickSound);
	}


    public static void Play(AudioClip clip)
    {
        if (i != null && i.effectSource != null && clip != null ) i.effectSource.PlayOneShot(clip);
    }
  }
