/*
 * Tests for scene 3: the background fades from black to its colour and back to black before the
 * game ends. Text written in exact white spells CODE, fades to an empty background, and is
 * followed by MUSIC. Text is located by white bounding boxes and by a small region only CODE
 * covers.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace Scene2.Tests
{
    public class Scene3Tests
    {
        // The placeholder background's colour.
        static readonly Color background = new Color(0x5a, 0x3a, 0x6a);

        [Fact]
        public void TheBackgroundFadesInAndAtTheEndOut()
        {
            using (GameDriver game = new GameDriver())
            {
                game.SkipTo(3);
                game.Play(16);
                // One 16 ms step in, the fade has not yet lifted the black.
                Assert.Equal(Color.Black, GameDriver.At(game.Frame(), 5, 5));
                game.Play(6000);
                Assert.Equal(background, GameDriver.At(game.Frame(), 5, 5));
                // About 23.8 s into the scene the screen is black again while the game is still
                // running.
                game.Play(17800);
                Assert.False(game.Ended);
                Assert.Equal(Color.Black, GameDriver.At(game.Frame(), 5, 5));
            }
        }

        [Fact]
        public void TheLinesWriteCodeFadeAndThenWriteMusicAndFade()
        {
            using (GameDriver game = new GameDriver())
            {
                // Where the left of CODE's O lies, and no letter of MUSIC does.
                Rectangle leftOfO = new Rectangle(540, 354, 14, 12);

                game.SkipTo(3);
                game.Play(5500);
                Color[] frame = game.Frame();
                Rectangle code = GameDriver.BoxOf(frame, Color.White);
                Assert.InRange(code.Left, 425, 440);
                Assert.InRange(code.Right, 845, 860);
                Assert.False(Rectangle.Intersect(GameDriver.BoxOf(frame, Color.White), leftOfO).IsEmpty);

                game.Play(5400);
                frame = game.Frame();
                Assert.Equal(Rectangle.Empty, GameDriver.BoxOf(frame, Color.White));
                // Every pixel must equal the background, so the first line has fully faded and
                // nothing else is drawn.
                Assert.All(frame, c => Assert.Equal(background, c));

                game.Play(3000);
                frame = game.Frame();
                Rectangle music = GameDriver.BoxOf(frame, Color.White);
                Assert.InRange(music.Left, 370, 385);
                Assert.InRange(music.Right, 885, 905);
                // MUSIC's box is wider than CODE's, so this region, empty for MUSIC, is what tells
                // the two words apart.
                for (int y = leftOfO.Top; y < leftOfO.Bottom; y++)
                    for (int x = leftOfO.Left; x < leftOfO.Right; x++)
                        Assert.Equal(background, GameDriver.At(frame, x, y));

                game.Play(5500);
                Assert.Equal(Rectangle.Empty, GameDriver.BoxOf(game.Frame(), Color.White));
            }
        }
    }
}
