/// <summary>
/// Parameters handed to View.Setup; null when the caller gives none.
/// </summary>
public class ViewParams
{
}
