/// <summary>
/// One clip of a frame animation played by Animation2D: its name, how many frames it has, how
/// many times it plays (-1 loops), the clip that follows it, and its own frame rate (0 uses the
/// rate given to Animation2D.Init).
/// </summary>
public class FrameVO
{
    public string FrameName;

    /// <summary>Times the clip plays before NextFrame starts (or it stops on its last frame); -1 loops.</summary>
    public int FramePlayNum;

    public int FrameTotalNum;

    /// <summary>The clip played when this one has played FramePlayNum times; empty stops instead.</summary>
    public string NextFrame;

    /// <summary>Frames per second of this clip; 0 uses the animation's rate.</summary>
    public int FrameRate;

    /// <summary>Fps1 of the soldier's troop row, kept with the attack clip.</summary>
    public int attackFree;
}
