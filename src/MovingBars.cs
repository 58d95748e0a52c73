using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Scene2
{
    /// <summary>
    /// Cuts the background into horizontal bars that slide in from both sides until they form it.
    /// </summary>
    class MovingBars
    {
        private const int barCount = 12;
        /// <summary>
        /// Pixels a bar moves per update: 1280 / 8 = 160 updates, under three seconds at 60 per
        /// second.
        /// </summary>
        private const float barSpeed = 8f;

        private Texture2D background;
        private Rectangle[] barSource = new Rectangle[barCount];
        private Vector2[] barPos = new Vector2[barCount];

        /// <summary>
        /// Set true to start the bars; Update sets it false once every bar has reached x = 0.
        /// </summary>
        public bool IsMoving { get; set; }

        public MovingBars(GraphicsDevice graphics, Texture2D background)
        {
            this.background = background;
            int width = graphics.Viewport.Width;
            int height = graphics.Viewport.Height;
            for (int i = 0; i < barCount; i++)
            {
                int top = i * height / barCount;
                barSource[i] = new Rectangle(0, top, width, (i + 1) * height / barCount - top);
                // Even bars wait off the left edge, odd bars off the right edge.
                barPos[i] = new Vector2(i % 2 == 0 ? -width : width, top);
            }
        }

        public void Update(GameTime gameTime)
        {
            if (!IsMoving)
                return;
            bool arrived = true;
            for (int i = 0; i < barCount; i++)
            {
                if (barPos[i].X < 0)
                    barPos[i].X = MathHelper.Min(barPos[i].X + barSpeed, 0);
                else if (barPos[i].X > 0)
                    barPos[i].X = MathHelper.Max(barPos[i].X - barSpeed, 0);
                arrived &= barPos[i].X == 0;
            }
            IsMoving = !arrived;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < barCount; i++)
                spriteBatch.Draw(background, barPos[i], barSource[i], Color.White);
        }
    }
}
