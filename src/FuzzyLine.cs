using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Scene2
{
    /// <summary>
    /// A hand-drawn line: strokes of points, each segment drawn once per pen, every pen a couple of
    /// pixels off, so the line looks fuzzy.
    /// </summary>
    class FuzzyLine
    {
        private const int fadeStep = 5;

        private Texture2D pixelTex;
        private Vector2[] penOffsets;
        private Color startColor, color;
        private List<List<Vector2>> strokes = new List<List<Vector2>>();

        public bool fadeoutLine = false;

        public FuzzyLine(GraphicsDevice graphics, int pens, Color color)
        {
            pixelTex = new Texture2D(graphics, 1, 1);
            pixelTex.SetData(new Color[] { Color.White });
            startColor = this.color = color;

            Random rnd = new Random();
            penOffsets = new Vector2[pens];
            for (int i = 0; i < pens; i++)
                penOffsets[i] = new Vector2((float)rnd.NextDouble() * 4 - 2, (float)rnd.NextDouble() * 4 - 2);
        }

        /// <summary>
        /// The next point starts a new stroke instead of joining the last one.
        /// </summary>
        public void StartNewDraw()
        {
            strokes.Add(new List<Vector2>());
        }

        public void AddPoint(Vector2 point)
        {
            strokes[strokes.Count - 1].Add(point);
        }

        public void ClearDraw()
        {
            strokes.Clear();
        }

        public void resetLineColor()
        {
            color = startColor;
        }

        /// <summary>
        /// One fade step of all four channels towards transparent while fadeoutLine is set.
        /// </summary>
        public void Update()
        {
            if (fadeoutLine)
                color = new Color(color.R - fadeStep, color.G - fadeStep, color.B - fadeStep, color.A - fadeStep);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (List<Vector2> stroke in strokes)
            {
                for (int i = 1; i < stroke.Count; i++)
                {
                    Vector2 segment = stroke[i] - stroke[i - 1];
                    float angle = (float)Math.Atan2(segment.Y, segment.X);
                    Vector2 stretch = new Vector2(segment.Length(), 1);
                    foreach (Vector2 offset in penOffsets)
                        spriteBatch.Draw(pixelTex, stroke[i - 1] + offset, null, color, angle, Vector2.Zero, stretch, SpriteEffects.None, 0f);
                }
            }
        }
    }
}
