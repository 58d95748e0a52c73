using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace Scene2
{
    /// <summary>
    /// The rest of Scene3: loading, the credit words the two fuzzy lines write, and the timers.
    /// </summary>
    partial class Scene3
    {
        const int letterWidth = 80;
        const int letterHeight = 120;
        const int letterSpacing = 30;
        const int bgFadeStep = 7;

        /// <summary>
        /// Line 2 writes the same letters this far off line 1, which doubles the strokes.
        /// </summary>
        static readonly Vector2 line2Shift = new Vector2(4, 3);

        Color lineColor = Color.White;

        Vector2[][] code1, code2, music1, music2;

        float fadeBGTicks = updateFadeBG;
        float linesTicks = updateLinesTime;
        float lineFadeoutTicks = updateLineFadeout;

        /// <summary>
        /// Points from the angle from to the angle to, in degrees counter-clockwise on screen,
        /// of the ellipse around (cx, cy), every 10 degrees.
        /// </summary>
        static IEnumerable<Vector2> Arc(float cx, float cy, float rx, float ry, int from, int to)
        {
            int step = to > from ? 10 : -10;
            for (int a = from; a != to + step; a += step)
                yield return new Vector2(cx + rx * (float)Math.Cos(MathHelper.ToRadians(a)), cy - ry * (float)Math.Sin(MathHelper.ToRadians(a)));
        }

        /// <summary>
        /// The letters, one polyline each, in an 80 x 120 box.
        /// </summary>
        static readonly Dictionary<char, Vector2[]> letters = new Dictionary<char, Vector2[]>
        {
            { 'C', Arc(40, 60, 40, 60, 45, 315).ToArray() },
            { 'O', Arc(40, 60, 40, 60, 90, 450).ToArray() },
            { 'D', new[] { new Vector2(0, 120), new Vector2(0, 0) }.Concat(Arc(10, 60, 70, 60, 90, -90)).Append(new Vector2(0, 120)).ToArray() },
            { 'E', new[] { new Vector2(80, 0), new Vector2(0, 0), new Vector2(0, 60), new Vector2(60, 60), new Vector2(0, 60), new Vector2(0, 120), new Vector2(80, 120) } },
            { 'M', new[] { new Vector2(0, 120), new Vector2(0, 0), new Vector2(40, 70), new Vector2(80, 0), new Vector2(80, 120) } },
            { 'U', new[] { new Vector2(0, 0) }.Concat(Arc(40, 80, 40, 40, 180, 360)).Append(new Vector2(80, 0)).ToArray() },
            { 'S', Arc(40, 30, 40, 30, 30, 270).Concat(Arc(40, 90, 40, 30, 90, -150)).ToArray() },
            { 'I', new[] { new Vector2(20, 0), new Vector2(60, 0), new Vector2(40, 0), new Vector2(40, 120), new Vector2(20, 120), new Vector2(60, 120) } },
        };

        /// <summary>
        /// The word's letters in screen pixels, the word centred on the screen and moved by shift.
        /// </summary>
        Vector2[][] Word(string word, Vector2 shift)
        {
            Vector2 topLeft = new Vector2(sceneWidth - word.Length * (letterWidth + letterSpacing) + letterSpacing, sceneHeight - letterHeight) / 2 + shift;
            return word.Select((c, i) => letters[c].Select(p => p + topLeft + new Vector2(i * (letterWidth + letterSpacing), 0)).ToArray()).ToArray();
        }

        public Scene3(ContentManager content, GraphicsDevice graphics)
        {
            sceneWidth = graphics.Viewport.Width;
            sceneHeight = graphics.Viewport.Height;

            backgroundTex = content.Load<Texture2D>("Textures\\background3");

            fuzzyLine1 = new FuzzyLine(graphics, penNumber, lineColor);
            fuzzyLine2 = new FuzzyLine(graphics, penNumber, lineColor);

            code1 = Word("CODE", Vector2.Zero);
            code2 = Word("CODE", line2Shift);
            music1 = Word("MUSIC", Vector2.Zero);
            music2 = Word("MUSIC", line2Shift);
        }

        /// <summary>
        /// Gives line the next point of word; at a letter's end it starts a new stroke. Returns
        /// false, with the indices back at 0, once the last letter is written.
        /// </summary>
        static bool WriteNext(FuzzyLine line, Vector2[][] word, ref int letterIndex, ref int index)
        {
            line.AddPoint(word[letterIndex][index++]);
            if (index < word[letterIndex].Length)
                return true;
            line.StartNewDraw();
            index = 0;
            if (++letterIndex < word.Length)
                return true;
            letterIndex = 0;
            return false;
        }

        public void Update(GameTime gameTime)
        {
            fadeBGTicks -= gameTime.ElapsedGameTime.Milliseconds;
            linesTicks -= gameTime.ElapsedGameTime.Milliseconds;
            lineFadeoutTicks -= gameTime.ElapsedGameTime.Milliseconds;

            if (fadeBGTicks <= 0)
            {
                if (isanimatingBG)
                {
                    bgColor = new Color(bgColor.R + bgFadeStep, bgColor.G + bgFadeStep, bgColor.B + bgFadeStep, bgColor.A + bgFadeStep);
                    isanimatingBG = bgColor.A < 255;
                }
                if (BGfadeOut)
                {
                    bgColor = new Color(bgColor.R - bgFadeStep, bgColor.G - bgFadeStep, bgColor.B - bgFadeStep, bgColor.A - bgFadeStep);
                    BGfadeOut = bgColor.A > 0;
                }
                fadeBGTicks = updateFadeBG;
            }

            if (linesTicks <= 0)
            {
                if (isanimatingCode1)
                    isanimatingCode1 = WriteNext(fuzzyLine1, code1, ref letterIndex1, ref index1);
                // The lines share their indices between the words, so MUSIC waits for CODE.
                else if (isanimatingMusic1)
                    isanimatingMusic1 = WriteNext(fuzzyLine1, music1, ref letterIndex1, ref index1);
                if (isanimatingCode2)
                    isanimatingCode2 = WriteNext(fuzzyLine2, code2, ref letterIndex2, ref index2);
                else if (isanimatingMusic2)
                    isanimatingMusic2 = WriteNext(fuzzyLine2, music2, ref letterIndex2, ref index2);
                linesTicks = updateLinesTime;
            }

            if (isLineFadeout && lineFadeoutTicks <= 0)
            {
                fuzzyLine1.Update();
                fuzzyLine2.Update();
                lineFadeoutTicks = updateLineFadeout;
            }
        }

        public void Draw(GraphicsDevice graphics, SpriteBatch spriteBatch)
        {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            if (showBG)
                spriteBatch.Draw(backgroundTex, Vector2.Zero, bgColor);
            fuzzyLine1.Draw(spriteBatch);
            fuzzyLine2.Draw(spriteBatch);
            spriteBatch.End();
        }
    }
}
