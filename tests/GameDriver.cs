using System;
using Microsoft.Xna.Framework;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Scene2.Tests
{
    /// <summary>
    /// Game1 in a real window, fed game time by the test instead of the clock.
    /// </summary>
    class GameDriver : Game1
    {
        public const int Width = 1280, Height = 720;
        public bool Ended;
        TimeSpan total;
        Color[] pixels = new Color[Width * Height];

        public GameDriver()
        {
            Exiting += (sender, args) => Ended = true;
            // Creates the device and the scenes, and plays the first frame as the game loop does.
            RunOneFrame();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // What this game left to its finalizers must not be finalized while the next test's
            // game creates its window and device: under load that left the next window
            // destroyed, so its back buffer read as undefined pixels.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        /// <summary>
        /// Feeds ms milliseconds of game time in frames of frameMs.
        /// </summary>
        public void Play(int ms, int frameMs = 16)
        {
            for (int t = 0; t < ms; t += frameMs)
            {
                TimeSpan elapsed = TimeSpan.FromMilliseconds(frameMs);
                total += elapsed;
                Update(new GameTime(total, elapsed));
            }
        }

        /// <summary>
        /// Feeds game time until the given scene is current, in large frames.
        /// </summary>
        public void SkipTo(int scene)
        {
            while (currentScene < scene)
                Play(500, 500);
        }

        public Color[] Frame()
        {
            Draw(new GameTime(total, TimeSpan.FromMilliseconds(16)));
            GraphicsDevice.GetBackBufferData(pixels);
            return pixels;
        }

        public static Color At(Color[] frame, int x, int y)
        {
            return frame[y * Width + x];
        }

        /// <summary>
        /// The box around the positions of the area that match.
        /// </summary>
        public static Rectangle BoxOf(Rectangle area, Func<int, int, bool> match)
        {
            Rectangle box = Rectangle.Empty;
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    if (match(x, y))
                        box = box.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(box, new Rectangle(x, y, 1, 1));
            return box;
        }

        public static Rectangle BoxOf(Color[] frame, Rectangle area, Func<Color, bool> match)
        {
            return BoxOf(area, (x, y) => match(At(frame, x, y)));
        }

        /// <summary>
        /// The box around the pixels of the whole frame in that colour.
        /// </summary>
        public static Rectangle BoxOf(Color[] frame, Color color)
        {
            return BoxOf(frame, new Rectangle(0, 0, Width, Height), c => c == color);
        }

        public static int CountOf(Color[] frame, Rectangle area, Func<Color, bool> match)
        {
            int count = 0;
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    if (match(At(frame, x, y)))
                        count++;
            return count;
        }
    }
}
