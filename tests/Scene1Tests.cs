using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Scene2.Tests
{
    public class Scene1Tests
    {
        // The placeholder art's colours.
        static readonly Color background = new Color(0x3a, 0x5f, 0x8a);
        static readonly Color filler = new Color(0xe0, 0x60, 0x20);
        static readonly Color barText = new Color(0xd0, 0x40, 0x70);
        static readonly Color caption = new Color(0xe0, 0xc0, 0x40);
        // The row of the bar and of the text bouncing on it.
        static readonly Rectangle textRow = new Rectangle(0, 360, GameDriver.Width, 40);

        [Fact]
        public void TheBlackOverlayFadesOutToShowTheScene()
        {
            using (GameDriver game = new GameDriver())
            {
                Assert.Equal(Color.Black, GameDriver.At(game.Frame(), 5, 5));
                game.Play(5000);
                Assert.Equal(background, GameDriver.At(game.Frame(), 5, 5));
            }
        }

        [Fact]
        public void TheBarFillsTheTextBouncesInAndLeavesAndTheFillerCoversTheScreen()
        {
            using (GameDriver game = new GameDriver())
            {
                game.Play(4200);
                Assert.Equal(background, GameDriver.At(game.Frame(), 1279, 375));

                // The text comes in at 9 s and falls back onto the bar's left end after each
                // bounce, until it leaves at 15 s.
                game.Play(5300);
                int bar = GameDriver.BoxOf(game.Frame(), caption).Left;
                int landings = 0;
                bool up = true;
                for (int t = 9500; t < 14900; t += 16)
                {
                    game.Play(16);
                    Rectangle text = GameDriver.BoxOf(game.Frame(), textRow, c => c == barText);
                    Assert.False(text.IsEmpty);
                    bool onBar = text.Left <= bar + 5;
                    if (up && onBar)
                        landings++;
                    if (onBar)
                        up = false;
                    else if (text.Left >= bar + 30)
                        up = true;
                }
                Assert.True(landings >= 3, $"{landings} landings");
                Assert.Equal(filler, GameDriver.At(game.Frame(), 1279, 375));

                // From 15 s the text leaves to the right and the filler zooms.
                game.Play(4900);
                Assert.Equal(1, game.currentScene);
                Color[] frame = game.Frame();
                Assert.Equal(Rectangle.Empty, GameDriver.BoxOf(frame, barText));
                foreach (Point p in new[] { new Point(0, 0), new Point(1279, 719), new Point(640, 360), new Point(0, 719) })
                    Assert.Equal(filler, GameDriver.At(frame, p.X, p.Y));
            }
        }

        [Fact]
        public void TheBouncingTextComesToRestOnTheBar()
        {
            using (GameDriver game = new GameDriver())
            {
                // Left to bounce from the start, it settles long before the 15 s cue.
                game.scene1.isAnimatingLoadingBarText = true;
                game.Play(14000);
                Color[] frame = game.Frame();
                int bar = GameDriver.BoxOf(frame, caption).Left;
                Assert.Equal(bar, GameDriver.BoxOf(frame, textRow, c => c == barText).Left);
                game.Play(500);
                Assert.Equal(bar, GameDriver.BoxOf(game.Frame(), textRow, c => c == barText).Left);
            }
        }

        /// <summary>
        /// Each background pixel holds its own position, the top bits of blue marking it as one.
        /// </summary>
        static Color Encode(int x, int y)
        {
            return new Color(x & 255, y & 255, 0xE0 | (x >> 8) | ((y >> 8) << 3));
        }

        static Point? Shown(Color[] frame, int x, int y)
        {
            Color c = GameDriver.At(frame, x, y);
            if (c.B >> 5 != 7)
                return null;
            return new Point(c.R | (c.B & 7) << 8, c.G | ((c.B >> 3) & 3) << 8);
        }

        /// <summary>
        /// The centre of the box around the pixels that show another pixel than their own.
        /// </summary>
        static Point LensCentre(Color[] frame)
        {
            Rectangle screen = new Rectangle(0, 0, GameDriver.Width, GameDriver.Height);
            return GameDriver.BoxOf(screen, (x, y) => Shown(frame, x, y) is Point shown && shown != new Point(x, y)).Center;
        }

        [Fact]
        public void TheLensMovesAndMagnifiesTheBackgroundUnderIt()
        {
            using (GameDriver game = new GameDriver())
            {
                Texture2D backgroundTex = game.Content.Load<Texture2D>("Textures\\background6");
                Color[] pattern = new Color[backgroundTex.Width * backgroundTex.Height];
                for (int i = 0; i < pattern.Length; i++)
                    pattern[i] = Encode(i % backgroundTex.Width, i / backgroundTex.Width);
                backgroundTex.SetData(pattern);

                // By then the overlay is gone and the lens is clear of the props.
                game.Play(4400);
                Point before = LensCentre(game.Frame());
                game.Play(400);
                Color[] frame = game.Frame();
                Point centre = LensCentre(frame);
                Assert.NotEqual(before, centre);

                Point middle = Shown(frame, centre.X, centre.Y).Value;
                Assert.InRange(middle.X, centre.X - 1, centre.X + 1);
                Assert.InRange(middle.Y, centre.Y - 1, centre.Y + 1);
                Point halfway = Shown(frame, centre.X + 75, centre.Y).Value;
                Assert.InRange(halfway.X, centre.X + 5, centre.X + 70);
                Assert.InRange(halfway.Y, centre.Y - 1, centre.Y + 1);
                Point corner = new Point(centre.X - 149, centre.Y - 149);
                Assert.Equal(corner, Shown(frame, corner.X, corner.Y).Value);
            }
        }
    }
}
