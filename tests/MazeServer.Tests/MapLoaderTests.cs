using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

namespace MazeServer.Tests
{
    public class MapLoaderTests
    {
        private static readonly Color Wall = Color.FromArgb(0, 0, 0);
        private static readonly Color Free = Color.FromArgb(255, 255, 255);
        private static readonly Color Target = Color.FromArgb(255, 0, 0);

        /// <summary>
        /// Checks what Service reads from map 1: 24 bits a pixel, only black, white and red, a
        /// wall all round, a free start at (1,1) and the target reached from it over free fields.
        /// </summary>
        [Fact]
        public void MapOneIsAWalledMazeWithAReachableTarget()
        {
            using (Bitmap map = new Bitmap(new MemoryStream(MapLoader.LoadMap(1))))
            {
                Assert.Equal(PixelFormat.Format24bppRgb, map.PixelFormat);
                for (int x = 0; x < map.Width; x++)
                {
                    for (int y = 0; y < map.Height; y++)
                    {
                        Color c = map.GetPixel(x, y);
                        Assert.True(c == Wall || c == Free || c == Target, "colour at " + x + "," + y);
                        if (x == 0 || y == 0 || x == map.Width - 1 || y == map.Height - 1)
                            Assert.Equal(Wall, c);
                    }
                }
                Assert.Equal(Free, map.GetPixel(1, 1));

                // Steps North, East, South and West over free fields from the start.
                var seen = new HashSet<Point> { new Point(1, 1) };
                var open = new Queue<Point>(seen);
                bool targetReached = false;
                while (open.Count > 0 && !targetReached)
                {
                    Point p = open.Dequeue();
                    foreach (Point n in new[] { new Point(p.X, p.Y - 1), new Point(p.X + 1, p.Y), new Point(p.X, p.Y + 1), new Point(p.X - 1, p.Y) })
                    {
                        Color c = map.GetPixel(n.X, n.Y);
                        targetReached |= c == Target;
                        if (c == Free && seen.Add(n))
                            open.Enqueue(n);
                    }
                }
                Assert.True(targetReached);
            }
        }
    }
}
