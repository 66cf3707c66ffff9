using UnityEngine;

/// <summary>
/// The game's texts, one a line, from Resources/Lang/en.txt or ko.txt. Lines 0 to 10 are the
/// success messages, line 11 the share message.
/// </summary>
public class TransLoader
{
    const int SUCCESS_COUNT = 11;

    private static TransLoader instance = null;

    private string[] strLines;

    public static TransLoader Instance()
    {
        if (instance == null)
        {
            instance = new TransLoader();
            instance.strLines = Resources.Load<TextAsset>(DataManager.Instance.GetIsEnglish() ? "Lang/en" : "Lang/ko").text.Split('\n');
        }
        return instance;
    }

    public string GetRandomSuccess()
    {
        return GetStringAtIndex(UnityEngine.Random.Range(0, SUCCESS_COUNT));
    }

    public string GetStringAtIndex(int _idx)
    {
        return strLines[_idx].Trim();
    }
}
