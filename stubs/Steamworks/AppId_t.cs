// Stand-in for Steamworks.AppId_t (the game platform's client library): an application's id.
namespace Steamworks
{
    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint _value)
        {
            m_AppId = _value;
        }

        public static explicit operator AppId_t(uint _value)
        {
            return new AppId_t(_value);
        }
    }
}
