/// <summary>
/// One ad network. Full-screen networks override Init to Show; video networks the video members.
/// </summary>
public class BaseModule
{
    public virtual void Init()
    {
    }

    public virtual void Load()
    {
    }

    public virtual bool IsReady()
    {
        return false;
    }

    public virtual void Show()
    {
    }

    public virtual void Clear()
    {
    }

    public virtual void LoadVideo()
    {
    }

    public virtual bool IsReadyVideo()
    {
        return false;
    }

    public virtual void ShowVideo()
    {
    }
}
