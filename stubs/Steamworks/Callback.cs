// Stand-in for Steamworks.Callback<T> (the game platform's client library): a handler registered for one
// kind of event from the client; SteamAPI.RunCallbacks would deliver the events.
namespace Steamworks
{
    public sealed class Callback<T>
    {
        public delegate void DispatchDelegate(T _param);

        private readonly DispatchDelegate func;

        private Callback(DispatchDelegate _func)
        {
            func = _func;
        }

        public static Callback<T> Create(DispatchDelegate _func)
        {
            return new Callback<T>(_func);
        }
    }
}
