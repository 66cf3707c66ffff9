/// <summary>
/// Game constants: level counts and names of each stage.
/// </summary>
public class G
{
    public static int[] COUNT_PER_STAGE = { 20, 60, 20 };

    public static string[] STAGE_NAME = { "EASY", "NORMAL", "HARD" };

    public static string[,] LEVEL_NAME = MakeLevelName();

    static string[,] MakeLevelName()
    {
        string[,] names = new string[3, 100];
        for (int i = 0; i < 3; i++)
        {
            for (int j = 0; j < 100; j++)
            {
                names[i, j] = (j + 1).ToString();
            }
        }
        return names;
    }
}
