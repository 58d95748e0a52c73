/*
 * Runs a scripted demo on a millisecond clock per scene. Each Update adds the frame's time to
 * sceneTime, fires every cue whose time the clock just passed by setting the current scene's
 * flags, then updates that scene. The last cue of scenes 1 and 2 moves to the next scene and
 * resets the clock, and the last cue of scene 3 exits. Draw clears to black and draws only the
 * scene named by currentScene.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Scene2
{
    /// <summary>
    /// Plays the three scenes one after another, switching their effects on at fixed times of
    /// each scene's own clock, and ends after the last one.
    /// </summary>
    class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;

        internal Scene1 scene1;
        internal Scene2 scene2;
        internal Scene3 scene3;
        /// <summary>
        /// Only 1 to 3 occur, because scene 3 exits rather than calling NextScene.
        /// </summary>
        internal int currentScene = 1;

        /// <summary>
        /// Milliseconds since the current scene began, counted like the scenes count theirs.
        /// </summary>
        float sceneTime;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            // GameDriver reads back buffers assuming this 1280 x 720 size.
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // The scenes need the device and content, which exist only from LoadContent; scene 2
            // shares the game's SpriteBatch.
            scene1 = new Scene1(Content, GraphicsDevice);
            scene2 = new Scene2(Content, GraphicsDevice, spriteBatch);
            scene3 = new Scene3(Content, GraphicsDevice);
        }

        /// <summary>
        /// True in the one update during which the scene's clock passes ms.
        /// </summary>
        bool Cue(float before, float ms)
        {
            // The interval from before up to sceneTime is half-open, so consecutive updates never
            // both fire a cue: in 16 ms frames, 3984 to 4000 misses 4000 and 4000 to 4016 fires
            // it. A zero-length frame fires nothing.
            return before <= ms && ms < sceneTime;
        }

        void NextScene()
        {
            currentScene++;
            // Zeroing the clock makes the next update run from 0, which fires the new scene's 0 ms
            // cue.
            sceneTime = 0;
        }

        protected override void Update(GameTime gameTime)
        {
            if (Keyboard.GetState().IsKeyDown(Keys.Escape))
                Exit();

            float before = sceneTime;
            // Milliseconds is only the millisecond part of the elapsed TimeSpan, so a 1.5 s frame
            // adds 500.
            sceneTime += gameTime.ElapsedGameTime.Milliseconds;
            switch (currentScene)
            {
                case 1:
                    if (Cue(before, 0))
                    {
                        scene1.isAnimatingFadeIn = true;
                        scene1.isAnimatingTrash = true;
                        scene1.isAnimatingLens = true;
                    }
                    if (Cue(before, 4000))
                        scene1.isAnimatingLoadingBar = true;
                    if (Cue(before, 9000))
                        scene1.isAnimatingLoadingBarText = true;
                    if (Cue(before, 15000))
                    {
                        scene1.isAnimatingLoadingBarText = false;
                        scene1.isAnimatingLBarTxtRemove = true;
                        scene1.isAnimatingFillerZoom = true;
                    }
                    // Cues are handled before the scene's Update, so an effect switched on here
                    // already runs this frame.
                    scene1.Update(gameTime, GraphicsDevice);
                    // Checked after scene1.Update, so the switching frame still updates scene 1.
                    if (Cue(before, 20000))
                        NextScene();
                    break;
                case 2:
                    if (Cue(before, 0))
                        scene2.isAnimatingBars = true;
                    if (Cue(before, 4000))
                        scene2.isAnimatingLogoFadeIn = true;
                    if (Cue(before, 12000))
                        scene2.isAnimatingLogoFadeOut = true;
                    if (Cue(before, 17000))
                    {
                        scene2.isAnimatingDotTunnel = true;
                        scene2.isAnimatingDotTunnelMoveIn = true;
                    }
                    if (Cue(before, 22000))
                        scene2.isAnimatingMetaballs = true;
                    if (Cue(before, 40000))
                        scene2.isAnimatingDotTunnelMoveOut = true;
                    scene2.Update(gameTime, GraphicsDevice, spriteBatch);
                    if (Cue(before, 45000))
                        NextScene();
                    break;
                case 3:
                    if (Cue(before, 0))
                    {
                        scene3.BGBlendColor = Color.Transparent;
                        scene3.isAnimatingBG = true;
                    }
                    if (Cue(before, 3000))
                        scene3.isAnimatingCode = true;
                    if (Cue(before, 9000))
                        scene3.LineFadeout = true;
                    if (Cue(before, 11000))
                    {
                        scene3.resetLineColor = true;
                        scene3.LineFadeout = false;
                        scene3.isAnimatingMusic = true;
                    }
                    if (Cue(before, 17000))
                        scene3.LineFadeout = true;
                    if (Cue(before, 19000))
                        scene3.BGfadeOut = true;
                    scene3.Update(gameTime);
                    // Exit follows the final scene3.Update, 5 s after the background fade-out cue.
                    if (Cue(before, 24000))
                        Exit();
                    break;
            }
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // Cleared each frame, so nothing of the previous scene stays behind.
            GraphicsDevice.Clear(Color.Black);
            switch (currentScene)
            {
                case 1:
                    scene1.Draw(GraphicsDevice, spriteBatch);
                    break;
                case 2:
                    scene2.Draw(GraphicsDevice, spriteBatch);
                    break;
                case 3:
                    scene3.Draw(GraphicsDevice, spriteBatch);
                    break;
            }
            base.Draw(gameTime);
        }
    }
}
