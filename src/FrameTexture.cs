/*
 * Fills a row-major colour array on the CPU, one-pixel frame and inside, then uploads it to a new
 * texture in a single SetData call.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Scene2
{
    static class FrameTexture
    {
        /// <summary>
        /// Makes a texture whose outermost one-pixel ring is borderColor and whose inside is
        /// fillColor.
        /// </summary>
        public static void NewFrame(GraphicsDevice graphics, int width, int height, Color borderColor, Color fillColor, out Texture2D texture)
        {
            Color[] colors = new Color[width * height];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // For width 4 and height 3 only (1,1) and (2,1) are fill; with width or height
                    // of 2 or less every pixel is border.
                    bool border = x == 0 || y == 0 || x == width - 1 || y == height - 1;
                    colors[y * width + x] = border ? borderColor : fillColor;
                }
            }
            texture = new Texture2D(graphics, width, height);
            texture.SetData(colors);
        }
    }
}
