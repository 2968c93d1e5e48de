// Stand-in for the IronSource ad SDK's IronSourceError: the code and description of a failure,
// handed to the SDK's failure events.
public class IronSourceError
{
    readonly int code;
    readonly string description;

    public IronSourceError(int errorCode, string errorDescription)
    {
        code = errorCode;
        description = errorDescription;
    }

    public override string ToString()
    {
        return code + " : " + description;
    }
}
