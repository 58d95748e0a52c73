using System;

namespace Scene2
{
    /// <summary>
    /// A precomputed lens: for each pixel of a diameter x diameter block, the index of the block's
    /// pixel that it shows. The centre is magnified most, the rim and the corners not at all.
    /// </summary>
    class Lens
    {
        private int[] sourceIndex;

        public Lens(int diameter, int magnification, bool invert)
        {
            sourceIndex = new int[diameter * diameter];
            int radius = diameter / 2;
            for (int y = 0; y < diameter; y++)
            {
                for (int x = 0; x < diameter; x++)
                {
                    int dx = x - radius, dy = y - radius;
                    int sourceX = x, sourceY = y;
                    if (dx * dx + dy * dy < radius * radius)
                    {
                        // The nearer the centre, the higher the sphere and the smaller the shift.
                        double z = Math.Sqrt(radius * radius - dx * dx - dy * dy);
                        double scale = magnification / (z + magnification);
                        int shiftX = (int)(dx * scale), shiftY = (int)(dy * scale);
                        if (invert)
                        {
                            shiftX = -shiftX;
                            shiftY = -shiftY;
                        }
                        sourceX = radius + shiftX;
                        sourceY = radius + shiftY;
                    }
                    sourceIndex[y * diameter + x] = sourceY * diameter + sourceX;
                }
            }
        }

        public int this[int index]
        {
            get { return sourceIndex[index]; }
        }
    }
}
