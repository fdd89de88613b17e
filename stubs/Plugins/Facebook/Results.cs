// Stands in for the Facebook SDK for Unity 7.x result interfaces, delegates and HttpMethod.
namespace Facebook.Unity
{
    public interface IResult
    {
        string Error { get; }

        string RawResult { get; }
    }

    public interface ILoginResult : IResult
    {
    }

    public interface IShareResult : IResult
    {
    }

    public interface IGraphResult : IResult
    {
    }

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public enum HttpMethod
    {
        POST,
    }
}
