using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Helper
{
    /// <summary>
    /// A flat grid in the local XZ plane, x from 0 to width and z from 0 to height, facing +Y,
    /// with the texture spread over it once.
    /// </summary>
    class BuildTexturedMesh
    {
        public VertexPositionNormalTexture[] m_vertices;
        public int m_numVertices;
        public short[] m_indices;
        public int m_numTriangles;

        public BuildTexturedMesh(float width, float height, int segmentsX, int segmentsY)
        {
            int columns = segmentsX + 1;
            m_numVertices = columns * (segmentsY + 1);
            m_vertices = new VertexPositionNormalTexture[m_numVertices];
            for (int z = 0; z <= segmentsY; z++)
            {
                for (int x = 0; x <= segmentsX; x++)
                {
                    Vector2 uv = new Vector2((float)x / segmentsX, (float)z / segmentsY);
                    m_vertices[z * columns + x] = new VertexPositionNormalTexture(
                        new Vector3(uv.X * width, 0, uv.Y * height), Vector3.Up, uv);
                }
            }

            m_numTriangles = segmentsX * segmentsY * 2;
            m_indices = new short[m_numTriangles * 3];
            int i = 0;
            for (int z = 0; z < segmentsY; z++)
            {
                for (int x = 0; x < segmentsX; x++)
                {
                    // Seen from +Y with +Z pointing down the screen, both triangles of a cell run
                    // clockwise, so they are front faces.
                    short topLeft = (short)(z * columns + x);
                    short bottomLeft = (short)(topLeft + columns);
                    m_indices[i++] = topLeft;
                    m_indices[i++] = (short)(topLeft + 1);
                    m_indices[i++] = bottomLeft;
                    m_indices[i++] = (short)(topLeft + 1);
                    m_indices[i++] = (short)(bottomLeft + 1);
                    m_indices[i++] = bottomLeft;
                }
            }
        }
    }
}
