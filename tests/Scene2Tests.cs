/*
 * Tests for scene 2: each one builds its own GameDriver, skips to scene 2, advances time with
 * Play, and checks the rendered frame. Checks sample single pixels, bounding boxes of matching
 * pixels and counts of pixels that pass colour predicates. They also read scene2's flags, and in
 * one case private fields reached by reflection. Play with two arguments runs the first amount of
 * time in steps of the second, so long waits can use coarse steps and animations that need many
 * updates get finer ones.
 */
using System;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Xunit;

namespace Scene2.Tests
{
    public class Scene2Tests
    {
        // The placeholder background's colour.
        static readonly Color background = new Color(0x40, 0x4d, 0x70);

        [Fact]
        public void TheBarsSlideInFromBothSidesAndGiveWayToTheBackgroundAndScroller()
        {
            using (GameDriver game = new GameDriver())
            {
                game.SkipTo(2);
                game.Play(1280);
                // The two sampled rows show opposite patterns at the same x positions, which is
                // what shows the bars travelling in opposite directions.
                Color[] frame = game.Frame();
                // The top bar comes from the left, the next from the right, halfway in by now.
                Assert.Equal(background, GameDriver.At(frame, 100, 30));
                Assert.Equal(Color.Black, GameDriver.At(frame, 1180, 30));
                Assert.Equal(Color.Black, GameDriver.At(frame, 100, 90));
                Assert.Equal(background, GameDriver.At(frame, 1180, 90));

                // Capped at 100 updates of 16 ms, so an animation that never ends fails the
                // assertions below instead of hanging the test.
                for (int i = 0; i < 100 && game.scene2.isAnimatingBars; i++)
                    game.Play(16);
                Assert.False(game.scene2.isAnimatingBars);
                Assert.True(game.scene2.isShowingBackground);
                Assert.True(game.scene2.isShowingScroller);
            }
        }

        [Fact]
        public void TheScrollerTextMovesLeftAndBobsOnTheWave()
        {
            using (GameDriver game = new GameDriver())
            {
                game.SkipTo(2);
                for (int i = 0; i < 200 && !game.scene2.isShowingScroller; i++)
                    game.Play(16);
                // The band runs from y = 560 to the bottom of the screen and holds only the
                // scroller.
                Rectangle band = new Rectangle(0, 560, GameDriver.Width, GameDriver.Height - 560);
                // Any non-background pixel counts as text, so anything else drawn in the band
                // would widen the box too.
                Func<Color, bool> text = c => c != background;
                game.Play(600);
                Rectangle before = GameDriver.BoxOf(game.Frame(), band, text);
                game.Play(160);
                Rectangle after = GameDriver.BoxOf(game.Frame(), band, text);
                Assert.True(after.Left < before.Left, $"{before} then {after}");
                // The box's Left must drop (leftward motion) and its Top must change within 160
                // ms, which is the bob.
                Assert.NotEqual(before.Top, after.Top);
            }
        }

        [Fact]
        public void TheLogoAndCubesRippleOnTheFlagAndFadeInAndOut()
        {
            using (GameDriver game = new GameDriver())
            {
                Rectangle above = new Rectangle(0, 0, GameDriver.Width, 560);
                Rectangle logoRows = new Rectangle(0, 0, GameDriver.Width, 200);
                // Colour predicates: strong red for the logo, and bluish-grey with R and G close
                // for the cubes.
                Func<Color, bool> logo = c => c.R > 150 && c.G < 70 && c.B < 70;
                Func<Color, bool> cube = c => c.R > 120 && c.B > 150 && Math.Abs(c.R - c.G) < 40;

                game.SkipTo(2);
                game.Play(3500, 500);
                game.Play(1000, 500);
                // The fade-in takes one step an update, 255 of them.
                game.Play(260 * 16);
                // Cloned so the comparison below keeps its own copy of these pixels, whatever
                // array the next Frame() call returns.
                Color[] frame = (Color[])game.Frame().Clone();
                Assert.True(GameDriver.CountOf(frame, logoRows, logo) > 10000);
                Assert.True(GameDriver.CountOf(frame, above, cube) > 1000);

                game.Play(16);
                Color[] next = game.Frame();
                int rippled = 0;
                // Covers the first Width × 200 entries, which are the logo rows when the frame is
                // stored row by row.
                for (int i = 0; i < GameDriver.Width * logoRows.Height; i++)
                    if (frame[i] != next[i])
                        rippled++;
                Assert.True(rippled > 0);

                game.Play(3500, 500);
                game.Play(260 * 16);
                Assert.False(game.scene2.isShowingLogo);
                Assert.Equal(0, GameDriver.CountOf(game.Frame(), above, logo));

                // The fade-out has ended, so a later fade-in runs to full again.
                Assert.False(game.scene2.isAnimatingLogoFadeOut);
                // Setting the public flag restarts the fade-in directly, so the checks below show
                // the ended fade-out left nothing that stops it reaching full.
                game.scene2.isAnimatingLogoFadeIn = true;
                game.Play(260 * 16);
                Assert.False(game.scene2.isAnimatingLogoFadeIn);
                Assert.True(GameDriver.CountOf(game.Frame(), logoRows, logo) > 10000);
            }
        }

        [Fact]
        public void TheDotTunnelSlidesInWithGrowingRingsAndLaterOut()
        {
            using (GameDriver game = new GameDriver())
            {
                Rectangle tunnel = new Rectangle(50, 50, 1080, 550);
                Func<Color, bool> dot = c => c.G > 100 && c.R < 60 && c.B < 60;

                game.SkipTo(2);
                // 16.5 s in 500 ms steps and then 1 s in 100 ms steps bring the scene to the
                // tunnel.
                game.Play(16500, 500);
                game.Play(1000, 100);
                Assert.True(game.scene2.isShowingDotTunnel);
                for (int i = 0; i < 100 && game.scene2.isAnimatingDotTunnelMoveIn; i++)
                    game.Play(32);
                // Move-in ends with no offset; the later move-out ends at -1080, the width of the
                // tunnel rectangle.
                Assert.Equal(Vector2.Zero, game.scene2.dotTunnel.dotPosOffset);
                Rectangle rings = GameDriver.BoxOf(game.Frame(), tunnel, dot);
                game.Play(1000, 32);
                Rectangle grown = GameDriver.BoxOf(game.Frame(), tunnel, dot);
                Assert.False(rings.IsEmpty);
                // After one more second the dots' bounding box must be larger both ways, so the
                // rings grow.
                Assert.True(grown.Width > rings.Width && grown.Height > rings.Height, $"{rings} then {grown}");

                game.Play(20000, 500);
                for (int i = 0; i < 100 && game.scene2.isAnimatingDotTunnelMoveOut; i++)
                    game.Play(32);
                Assert.Equal(new Vector2(-1080, 0), game.scene2.dotTunnel.dotPosOffset);
                Assert.False(game.scene2.isShowingDotTunnel);
                // The region covers x 0 to 1120, wider than the tunnel rectangle, so no dot may
                // remain anywhere left of that.
                Assert.Equal(0, GameDriver.CountOf(game.Frame(), new Rectangle(0, 0, 1120, GameDriver.Height), dot));
            }
        }

        [Fact]
        public void TheMetaballPanelFadesInWithThresholdedBlobsInsideItsFrame()
        {
            using (GameDriver game = new GameDriver())
            {
                game.SkipTo(2);
                // Steps of 100 ms give the bars enough updates to finish.
                game.Play(21500, 100);
                // x = 1129 still shows the background here, before the panel appears.
                Assert.Equal(background, GameDriver.At(game.Frame(), 1129, 10));

                game.Play(1000, 100);
                game.Play(4500, 50);
                // Each metaball step thresholds into a new texture and releases the last one.
                object metaballs = game.scene2.GetType().GetField("metaballs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game.scene2);
                FieldInfo thresholded = metaballs.GetType().GetField("texTarget2", BindingFlags.NonPublic | BindingFlags.Instance);
                Texture2D last = (Texture2D)thresholded.GetValue(metaballs);
                // Exactly one 50 ms step, so the texture captured above must be disposed and its
                // replacement must not be.
                game.Play(50, 50);
                Assert.True(last.IsDisposed);
                Assert.False(((Texture2D)thresholded.GetValue(metaballs)).IsDisposed);
                Color[] frame = game.Frame();
                Color border = GameDriver.At(frame, 1129, 10);
                Color inside = GameDriver.At(frame, 1135, 10);
                // x = 1128 is background and x = 1129 has the border colour both at y = 10 and y =
                // 700, so the border is a one-pixel column beside the panel.
                Assert.Equal(background, GameDriver.At(frame, 1128, 10));
                Assert.NotEqual(background, border);
                Assert.Equal(border, GameDriver.At(frame, 1129, 700));
                Assert.NotEqual(border, inside);
                Assert.NotEqual(background, inside);

                // The panel spans x 1130 to 1280 over the full height; it must hold both gray
                // pixels and strongly green ones.
                Rectangle panel = new Rectangle(1130, 0, 150, GameDriver.Height);
                Assert.True(GameDriver.CountOf(frame, panel, c => c == Color.Gray) > 0);
                Assert.True(GameDriver.CountOf(frame, panel, c => c.G > c.R + 80) > 0);
            }
        }
    }
}
