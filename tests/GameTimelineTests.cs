/*
 * Plays the whole game in 500 ms frames and checks the scene number on each side of every switch:
 * scene 2 starts between 19.5 and 20.5 s, scene 3 between 64.5 and 66 s, and the game ends within
 * the second after 89 s.
 */
using Xunit;

namespace Scene2.Tests
{
    public class GameTimelineTests
    {
        [Fact]
        public void PlaysTheThreeScenesInTurnAndEndsAfterTheLast()
        {
            using (GameDriver game = new GameDriver())
            {
                Assert.Equal(GameDriver.Width, game.GraphicsDevice.Viewport.Width);
                Assert.Equal(GameDriver.Height, game.GraphicsDevice.Viewport.Height);

                game.Play(19500, 500);
                Assert.Equal(1, game.currentScene);
                game.Play(1000, 500);
                Assert.Equal(2, game.currentScene);

                game.Play(44000, 500);
                Assert.Equal(2, game.currentScene);
                game.Play(1500, 500);
                Assert.Equal(3, game.currentScene);

                game.Play(23000, 500);
                // The game loop acts on an Exit() that Update asked for; it adds at most
                // MaxElapsedTime (500 ms) of its own clock.
                game.RunOneFrame();
                // Not yet ended, so the exit request comes after the 89 s mark plus that one extra
                // loop frame.
                Assert.False(game.Ended);
                game.Play(1000, 500);
                game.RunOneFrame();
                Assert.True(game.Ended);
            }
        }
    }
}
