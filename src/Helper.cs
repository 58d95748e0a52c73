/*
 * The constructor fills two tables, one entry per step degrees from 0 to 360, and Sin and Cos
 * return the entry at or below the angle.
 */
using System;

namespace Helper
{
    /// <summary>
    /// Sine and cosine tables over 0..360 degrees, looked up by an angle in degrees.
    /// </summary>
    class Helper
    {
        private float step;
        private float[] sinTable, cosTable;

        public Helper(float step)
        {
            this.step = step;
            int count = (int)(360 / step) + 1;
            sinTable = new float[count];
            cosTable = new float[count];
            for (int i = 0; i < count; i++)
            {
                double radians = Math.PI * i * step / 180;
                sinTable[i] = (float)Math.Sin(radians);
                cosTable[i] = (float)Math.Cos(radians);
            }
        }

        public float Sin(float degrees)
        {
            // The cast truncates: with step 1, 45.9 reads entry 45, so angles must stay within 0
            // to 360.
            return sinTable[(int)(degrees / step)];
        }

        public float Cos(float degrees)
        {
            return cosTable[(int)(degrees / step)];
        }
    }
}
