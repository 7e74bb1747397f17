// Stand-in for UnityEngine.Font (engine asset): a TrueType font, known by its name.
namespace UnityEngine
{
    public class Font : Object
    {
        public Font(string _name)
        {
            name = _name;
        }
    }
}
