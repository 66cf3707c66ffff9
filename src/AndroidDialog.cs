/// <summary>
/// An Android dialog that a button listener belongs to.
/// </summary>
public class AndroidDialog
{
}
