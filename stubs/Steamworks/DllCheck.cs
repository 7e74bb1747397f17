// Stand-in for Steamworks.DllCheck (the game platform's client library): checks the native library's
// version. Only a Windows build ships a native library to check; here there is none, so nothing is
// wrong with it.
namespace Steamworks
{
    public static class DllCheck
    {
        public static bool Test()
        {
            return true;
        }
    }
}
