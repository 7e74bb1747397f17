// Stand-in for UnityEngine's legacy networking (engine): the result codes of starting or joining a game.
namespace UnityEngine
{
    public enum NetworkConnectionError
    {
        NoError = 0,
        CreateSocketOrThreadFailure = -2,
        IncorrectParameters = -3
    }
}
