// Stand-in for Unity's Resources and Texture: the game's art is not here, so Load returns a blank
// Texture named by the path asked for.
namespace UnityEngine
{
    public class Texture : Object { }

    public static class Resources
    {
        public static Object Load(string path) => new Texture { name = path };
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }
}
