/// <summary>
/// Indexes of SoundManager.sndEffect.
/// </summary>
public enum enumSound
{
    BUTTON = 0,
}
