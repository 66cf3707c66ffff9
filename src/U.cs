/// <summary>
/// Utilities.
/// </summary>
public class U
{
    /// <summary>
    /// Milliseconds as m:ss.mmm, so 83456 gives 1:23.456.
    /// </summary>
    public static string GetStringTime(int _ms)
    {
        return string.Format("{0}:{1:D2}.{2:D3}", _ms / 1000 / 60, _ms / 1000 % 60, _ms % 1000);
    }
}
