// Stand-in for the Facebook SDK's FBResult (Facebook SDK for Unity 6.x): the text and error of one call's reply.
public class FBResult
{
    public FBResult(string text, string error)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }

    public string Error { get; private set; }
}

public delegate void FacebookDelegate(FBResult result);

public delegate void InitDelegate();

namespace Facebook
{
    public enum HttpMethod
    {
        GET
    }
}
