/*
 * Turns encoded image bytes, such as a BMP file, into a frozen WPF bitmap that the maze view and
 * the service both use.
 */
using System.IO;
using System.Windows.Media.Imaging;

namespace MazeServer
{
    public class BitmapHelper
    {
        public static BitmapImage GetBitmap(byte[] data)
        {
            BitmapImage result = new BitmapImage();

            using (MemoryStream memoryStream = new MemoryStream(data))
            {
                memoryStream.Position = 0;

                result.BeginInit();
                result.CreateOptions = BitmapCreateOptions.PreservePixelFormat;
                // OnLoad decodes the whole stream during EndInit, so the memory stream can be
                // disposed when the using block ends; Freeze then lets other threads read the
                // bitmap.
                result.CacheOption = BitmapCacheOption.OnLoad;
                result.UriSource = null;
                result.StreamSource = memoryStream;
                result.EndInit();
            }
            result.Freeze();
            return result;
        }
    }
}
