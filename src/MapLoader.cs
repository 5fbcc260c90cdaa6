/*
 * Reads a maze bitmap that is embedded in the assembly, picked by number, into a byte array.
 */
using System.IO;
using System.Reflection;

namespace MazeServer
{
    public class MapLoader
    {
        public static byte[] LoadMap(int nr)
        {
            Assembly assembly = typeof(MapLoader).Assembly;
            // For nr 1 the name is MazeServer.Maps.map1.bmp; an unknown name gives a null stream,
            // so the length read below throws.
            Stream data = assembly.GetManifestResourceStream("MazeServer.Maps.map" + nr + ".bmp");
            byte[] imageData = new byte[data.Length];
            data.Read(imageData, 0, (int)data.Length);
            data.Dispose();
            return imageData;
        }
    }
}
