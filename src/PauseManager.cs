using UnityEngine;

/// <summary>
/// Pauses the battle clock while something plays over it (the hero ultimate showcase): Pause stops
/// game time and remembers the time scale, Play gives it back. Paused tells skills and the pause
/// button to wait.
/// </summary>
public class PauseManager
{
    private static PauseManager instance;

    public static PauseManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PauseManager();
            }
            return instance;
        }
    }

    public const float PausedScale = 0.00000001f;

    private float mTimeScale = 1f;

    public bool Paused { get; private set; }

    public void Pause()
    {
        mTimeScale = Time.timeScale;
        Time.timeScale = PausedScale;
        Paused = true;
    }

    /// <summary>
    /// Gives back the saved scale, unless someone set a scale of their own while paused (the
    /// tutorial's skill step ends its slow motion on the same tap): that one stands.
    /// </summary>
    public void Play()
    {
        if (Time.timeScale == PausedScale)
        {
            Time.timeScale = mTimeScale;
        }
        Paused = false;
    }

    /// <summary>
    /// Leaving the fight: a pause still on is lifted.
    /// </summary>
    public void Clear()
    {
        if (Paused)
        {
            Play();
        }
    }
}
