/*
 * Subclasses fill the vertex and index arrays; Draw sets the matrices, colour and alpha on one
 * BasicEffect made at construction, then draws the triangle list once per pass.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Helper
{
    /// <summary>
    /// A solid made of indexed triangles, drawn lit in one colour.
    /// </summary>
    class GeometricPrimitive
    {
        protected VertexPositionNormalTexture[] vertices;
        protected short[] indices;
        private BasicEffect effect;

        protected GeometricPrimitive(GraphicsDevice device)
        {
            effect = new BasicEffect(device);
            effect.EnableDefaultLighting();
        }

        public void Draw(Matrix world, Matrix view, Matrix projection, Color color)
        {
            effect.World = world;
            effect.View = view;
            effect.Projection = projection;
            effect.DiffuseColor = color.ToVector3();
            // Alpha comes from the colour's A byte, so 128 gives about 0.5.
            effect.Alpha = color.A / 255f;
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                // indices.Length / 3 is the triangle count, so the index array must hold whole
                // triangles.
                effect.GraphicsDevice.DrawUserIndexedPrimitives(PrimitiveType.TriangleList,
                    vertices, 0, vertices.Length, indices, 0, indices.Length / 3);
            }
        }
    }
}
