using UnityEngine;

/// <summary>
/// The background music of a scene: on its object with the scene's AudioSource (clip set in the
/// scene), it plays the music at the saved music volume when the scene starts. The settings screen
/// changes the volume (ChangeAudioVolume), the fight result stops the music (StopAudio).
/// </summary>
public class SceneAudioManager : MonoBehaviour
{
	public static SceneAudioManager Instance;

	public AudioSource mAudioSource;

	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		mAudioSource.volume = PlayerPrefsManager.Instance.GetMusicVoume();
		mAudioSource.Play();
	}

	public void ChangeAudioVolume(float volume)
	{
		mAudioSource.volume = volume;
	}

	public void StopAudio()
	{
		mAudioSource.Stop();
	}

	void OnDestroy()
	{
		if (Instance == this)
		{
			Instance = null;
		}
		mAudioSource = null;
	}
}
