/*
 * Moves twenty soft balls through a 150-by-720 strip and turns them into merged blobs. Each Update
 * moves and bounces the balls, draws them into a render target, and reads that target back on the
 * CPU. It then splits the alpha into transparent, grey-edge and green bands and draws the result
 * back into the same target. Draw places a border frame and the blob texture at sceneOffset,
 * tinted by colours that fade in step by step once FrameFadeIn is set. Draw uses a SpriteBatch the
 * caller has already begun.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System;
using System.Collections.Generic;

namespace Scene2
{
    class MetaBall
    {
        private const int sceneWidth = 150;
        private const int sceneHeight = 720;

        /// <summary>
        /// A fixed seed, so the ball sizes and motion repeat on every run.
        /// </summary>
        private Random rnd = new Random(80);
        private int numberMetaballs = 20;

        RenderTarget2D rndTarget;
        Texture2D texTarget;
        Texture2D texTarget2;
        Texture2D texFinishedBlobs;
        Texture2D texFrame;

        Texture2D GreenBall;

        private const float fadeInTime = 50f;
        private bool frameFadeIn = false;
        public bool FrameFadeIn
        {
            get { return frameFadeIn; }
            set { frameFadeIn = value; }
        }

        public Vector2 sceneOffset = new Vector2(1130, 0);

        List<Vector2> PosMetaBalls = new List<Vector2>();
        List<Vector2> VelocMetaBalls = new List<Vector2>();
        List<int> SizeMetaBalls = new List<int>();

        Color fadeInFrameColor = new Color(0, 0, 0, 0);
        Color fadeInBlobColor = new Color(0, 0, 0, 0);
        Color frameBGColor = new Color(0, 128, 0, 100);

        float fadeInTimeTick = fadeInTime;
        /// <summary>
        /// Alpha cut-offs passed to thresholdMod: pixels below lowLimit turn transparent, pixels
        /// below highLimit form the grey edge, and the rest are fill.
        /// </summary>
        public int lowLimit = 104;
        public int highLimit = 120;
        float velocMultiplyer = 0.8f;

        public MetaBall(ContentManager content, GraphicsDevice g, SpriteBatch sp)
        {		
            GreenBall = content.Load<Texture2D>("Metaballs\\GreenBall");
            for (int i = 0; i < numberMetaballs; i++)
            {
                // Every ball starts at x=0 on the bottom edge, with an X speed in [0, 0.8) and a
                // downward Y speed in [0, 1). Sizes range from 130 to GreenBall.Width-1, and
                // Random.Next throws if the texture is narrower than 130.
                PosMetaBalls.Add(new Vector2(0, sceneHeight));
                VelocMetaBalls.Add(new Vector2((float)rnd.NextDouble() * velocMultiplyer, (float)rnd.NextDouble()));
                SizeMetaBalls.Add(rnd.Next(130, GreenBall.Width));
            }

            rndTarget = new RenderTarget2D(g, sceneWidth, sceneHeight, true, g.DisplayMode.Format, DepthFormat.Depth24);

            // The frame is two pixels larger than the target and is drawn at -1,-1 in Draw, which
            // leaves a one-pixel border on each side.
            FrameTexture.NewFrame(g, rndTarget.Width + 2, rndTarget.Height + 2, Color.White, frameBGColor, out texFrame);
        }

        public void Update(GraphicsDevice g, SpriteBatch spriteBatch, GameTime gameTime)
        {
            // The countdown keeps running while no fade is active, so the first step usually comes
            // as soon as FrameFadeIn is set. After that, one step of 3 happens every 50 ms.
            fadeInTimeTick -= gameTime.ElapsedGameTime.Milliseconds;
            if (frameFadeIn && fadeInTimeTick <= 0)
            {
                byte rate = 3;
                // Steps of 3 overshoot the targets: frame alpha stops at 102 and green at 129,
                // both within byte range.
                if (fadeInFrameColor.A < frameBGColor.A)
                    fadeInFrameColor.A += rate;
                if (fadeInFrameColor.G < frameBGColor.G)
                    fadeInFrameColor.G += rate;

                if (fadeInBlobColor.A < 255)
                    fadeInBlobColor = new Color( fadeInBlobColor.R+rate, fadeInBlobColor.G+rate, fadeInBlobColor.B+rate, fadeInBlobColor.A + rate);

                // The fade ends only when all three targets are met. Setting FrameFadeIn again
                // resumes stepping, but the colours are not reset.
                if (fadeInFrameColor.A >= frameBGColor.A && fadeInFrameColor.G >= frameBGColor.G && fadeInBlobColor.A >= 255)
                    frameFadeIn = false;
                fadeInTimeTick = fadeInTime;
            }

            //Move Metaballs
            for(int i = 0; i < PosMetaBalls.Count; i++)
            {
                PosMetaBalls[i] += VelocMetaBalls[i];

                // The bounce test uses the horizontal centre of the ball, and only the X velocity
                // is flipped.
                float xPos = PosMetaBalls[i].X+SizeMetaBalls[i]/2;
                float yPos = PosMetaBalls[i].Y;
                if (xPos <= 0 || xPos > sceneWidth)
                    VelocMetaBalls[i] = new Vector2(VelocMetaBalls[i].X * -1, VelocMetaBalls[i].Y);

                // Y is held between -90 and 650 (sceneHeight - 70). yPos was read before this
                // clamp, so the velocity nudges below see the unclamped value.
                if (yPos < -90)
                    PosMetaBalls[i]=new Vector2(PosMetaBalls[i].X, -90);
                else
                    if (yPos > sceneHeight -70)
                        PosMetaBalls[i] = new Vector2(PosMetaBalls[i].X, sceneHeight -70);


                // Below 630 on screen, the downward speed shrinks by up to 0.5 per frame until the
                // ball turns upward; above -60 the reverse happens, so the balls rise and sink
                // continuously.
                if (yPos > sceneHeight - 90)
                    VelocMetaBalls[i] = new Vector2(VelocMetaBalls[i].X, VelocMetaBalls[i].Y - ((float)rnd.NextDouble()) * 0.5f);
                else
                    if (yPos < -60)
                        VelocMetaBalls[i] = new Vector2(VelocMetaBalls[i].X, VelocMetaBalls[i].Y + ((float)rnd.NextDouble()) * 0.5f);
            }

            g.SetRenderTarget(rndTarget);
            g.Clear(ClearOptions.Target | ClearOptions.Stencil, Color.Transparent, 1.0f, 0);
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            for (int i = 0; i < PosMetaBalls.Count; i++)
                    spriteBatch.Draw(GreenBall, new Rectangle((int)PosMetaBalls[i].X, (int)PosMetaBalls[i].Y, SizeMetaBalls[i], SizeMetaBalls[i]), new Rectangle(0, 0, GreenBall.Width, GreenBall.Height), Color.White);
            spriteBatch.End();
            g.SetRenderTarget(null);

            texTarget = rndTarget;
            // Reads the render target back to the CPU every frame into a new texture, so the last
            // frame's texture is disposed first.
            if (texTarget2 != null)
                texTarget2.Dispose();
            // Overlapping translucent balls add up their alpha in the target, so thresholding that
            // alpha merges nearby balls into one outline.
            thresholdMod(ref texTarget, g, lowLimit, highLimit, out texTarget2);

            g.SetRenderTarget(rndTarget);
            g.Clear(ClearOptions.Target | ClearOptions.Stencil, Color.Transparent, 1.0f, 0);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.Additive);
            spriteBatch.Draw(texTarget2, new Vector2(0, 0), Color.White);
            spriteBatch.End();
            g.SetRenderTarget(null);

            // This is the same object as rndTarget, now holding the thresholded blobs.
            texFinishedBlobs = rndTarget;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (texFrame != null)
            {
                spriteBatch.Draw(texFrame, sceneOffset + new Vector2(-1, -1), fadeInFrameColor);
            }
            if (texFinishedBlobs != null)
            {
                spriteBatch.Draw(texFinishedBlobs, sceneOffset, fadeInBlobColor);
            }
        }

        /// <summary>
        /// Builds and returns a new texture that the caller must dispose; inTex is only read.
        /// </summary>
        private void thresholdMod(ref Texture2D inTex, GraphicsDevice g, int tMin, int tMax, out Texture2D outTex)
        {
            //Prepare Threshold
            tMin = MathHelper.Clamp(tMin, 0, 255);
            tMax = MathHelper.Clamp(tMax, 0, 255);

            //Create Texture
            outTex = new Texture2D(g, inTex.Width, inTex.Height);

            //Get Texture's color data
            Color[] color = new Color[inTex.Width * inTex.Height];
            inTex.GetData<Color>(color);

            for (int i = 0; i < inTex.Width * inTex.Height; i++)
            {
                // With limits 104 and 120, alpha 90 becomes transparent, 110 becomes grey, and 200
                // becomes light green with alpha 100. If tMin is at least tMax, the grey band is
                // empty.
                if (color[i].A < tMin)
                    color[i] = Color.Transparent;
                else if (color[i].A < tMax)
                    color[i] = Color.Gray;
                else
                {
                    color[i] = Color.LightGreen;
                    color[i].A = 100;
                }
            }

            //Write data to texture
            outTex.SetData<Color>(color);
        }

    }
}
