/// <summary>
/// Best time in milliseconds of each level: stage[stage, level].
/// </summary>
public class PlayerData
{
    public int[,] stage = new int[3, 100];
}
