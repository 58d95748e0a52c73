using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Helper
{
    /// <summary>
    /// A cube of edge size centred on its origin, four vertices and a normal to each face.
    /// </summary>
    class CubePrimitive : GeometricPrimitive
    {
        public CubePrimitive(GraphicsDevice device, float size) : base(device)
        {
            Vector3[] normals = { Vector3.Forward, Vector3.Backward, Vector3.Left, Vector3.Right, Vector3.Up, Vector3.Down };
            vertices = new VertexPositionNormalTexture[normals.Length * 4];
            indices = new short[normals.Length * 6];
            for (int face = 0; face < normals.Length; face++)
            {
                Vector3 normal = normals[face];
                // Two axes across the face; their order keeps every face clockwise from outside.
                Vector3 side1 = new Vector3(normal.Y, normal.Z, normal.X);
                Vector3 side2 = Vector3.Cross(normal, side1);
                Vector3[] corners = { normal - side1 - side2, normal - side1 + side2, normal + side1 + side2, normal + side1 - side2 };
                for (int c = 0; c < 4; c++)
                    vertices[face * 4 + c] = new VertexPositionNormalTexture(corners[c] * size / 2, normal, Vector2.Zero);

                short first = (short)(face * 4);
                short[] faceIndices = { first, (short)(first + 1), (short)(first + 2), first, (short)(first + 2), (short)(first + 3) };
                faceIndices.CopyTo(indices, face * 6);
            }
        }
    }
}
