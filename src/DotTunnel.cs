using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Scene2
{
    /// <summary>
    /// Rings of dots that grow from their centres and brighten from their start colour towards
    /// full green, drawn inside a rectangle that can be slid sideways.
    /// </summary>
    class DotTunnel
    {
        private const int dotsPerRing = 24;
        private const int brightenStep = 2;

        private class Ring
        {
            public Vector2 center;
            public Color color;
            public float speed, scale, radius;
        }

        private Rectangle pos;
        private Texture2D dotTex;
        private List<Ring> rings = new List<Ring>();
        /// <summary>
        /// Shifts the whole tunnel, rectangle included.
        /// </summary>
        public Vector2 dotPosOffset = new Vector2(0, 0);

        public DotTunnel(GraphicsDevice graphics, Rectangle pos)
        {
            this.pos = pos;
            dotTex = new Texture2D(graphics, 3, 3);
            Color[] dot = new Color[3 * 3];
            for (int i = 0; i < dot.Length; i++)
                dot[i] = Color.White;
            dotTex.SetData(dot);
        }

        /// <summary>
        /// The centre is relative to the tunnel's rectangle; speed is the radius growth per Update.
        /// </summary>
        public void addRing(GraphicsDevice graphics, Vector2 center, Color color, float speed, float scale, float radius)
        {
            rings.Add(new Ring { center = center, color = color, speed = speed, scale = scale, radius = radius });
        }

        public void Update()
        {
            // Past the rectangle's diagonal no dot of a ring can lie inside it.
            float maxRadius = new Vector2(pos.Width, pos.Height).Length();
            foreach (Ring ring in rings)
            {
                ring.radius += ring.speed;
                ring.color.G = (byte)Math.Min(255, ring.color.G + brightenStep);
            }
            rings.RemoveAll(ring => ring.radius > maxRadius);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            Rectangle visible = pos;
            visible.Offset((int)dotPosOffset.X, (int)dotPosOffset.Y);
            Vector2 origin = new Vector2(pos.X, pos.Y) + dotPosOffset;
            foreach (Ring ring in rings)
            {
                for (int i = 0; i < dotsPerRing; i++)
                {
                    double angle = MathHelper.TwoPi * i / dotsPerRing;
                    Vector2 dot = origin + ring.center + ring.radius * new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle));
                    if (visible.Contains(dot))
                        spriteBatch.Draw(dotTex, dot, null, ring.color, 0f, Vector2.Zero, ring.scale, SpriteEffects.None, 0f);
                }
            }
        }
    }
}
