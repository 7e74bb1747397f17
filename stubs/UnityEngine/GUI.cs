// Stand-in for UnityEngine.GUI (engine immediate-mode GUI): nothing is drawn; the texts and textures
// a pass draws are kept in GUILayout's record of the pass.
namespace UnityEngine
{
    public static class GUI
    {
        public static void Box(Rect _position, string _text)
        {
            GUILayout.Drawn.Add(_text);
        }

        public static void DrawTexture(Rect _position, Texture _image)
        {
            GUILayout.Drawn.Add(_image == null ? string.Empty : _image.name);
        }
    }
}
