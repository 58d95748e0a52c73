/*
 * Renders an animated scene into two off-screen targets on each Update. First, a logo and a 3x3
 * grid of spinning cubes are drawn into one render target. That target is then used as the texture
 * of a rippling mesh, which is drawn into a second target. The constructor builds the meshes,
 * cubes, matrices and per-vertex phase tables, and Update advances the rotations and phases before
 * drawing both passes. getFlagTex and getMovingFlagTex return null until the first Update; after
 * that they return the two render-target objects, which are redrawn in place each frame.
 */
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework;

using System.Collections.Generic;

using Helper;

namespace Scene2
{
	class BitByte
	{
		/// <summary>
		/// Vertex grid of the flag. The phase arrays hold flagWidth*flagHeight entries, and Update
		/// walks that many vertices of both meshes, so the 49-by-49 meshes must supply at least
		/// 2500 vertices.
		/// </summary>
		private const int flagWidth = 50;
		private const int flagHeight = 50;
		private GraphicsDevice graphics;
        private BasicEffect effect;
        private SpriteBatch spriteBatch;

		private int sceneWidth;
		private int sceneHeight;

		/// <summary>
		/// flagMesh is only read, as the rest shape. outMesh is rewritten each frame as rest
		/// position plus ripple, so the displacement never accumulates.
		/// </summary>
		private BuildTexturedMesh flagMesh;
        private BuildTexturedMesh outMesh;

		private RenderTarget2D rndTarget;
        private RenderTarget2D rndTarget2;

        private Texture2D backgroundTex;
        private Texture2D txtLogoTex;
        
		private Texture2D flagTex;
        public Texture2D getFlagTex
        {
            get { return flagTex; }
        }
        private Texture2D movingFlagTex;
        public Texture2D getMovingFlagTex
        {
            get { return movingFlagTex; }
        }

        Helper.Helper helper = new Helper.Helper(1f);

        /// <summary>
        /// Per-vertex phases, indexed column + row*flagWidth and kept in 0..359 after every step,
        /// then passed to helper.Sin and helper.Cos.
        /// </summary>
        int[] outMeshXoffsetArray  = new int[flagWidth * flagHeight];
        int[] outMeshYoffsetArray = new int[flagWidth * flagHeight];
        /// <summary>
        /// The initial spread is 30 per column plus 10 per row for X, and 10 per row for Y. The
        /// index steps are added to each phase every Update, and PosNegDirection multiplies all of
        /// them, so -1 would reverse the wave.
        /// </summary>
        int outMeshXoffsetStep = 30;
        int outMeshYoffsetStep = 10;
        int PosNegDirection = 1;
        int outMeshXindexStep = -2;
        int outMeshYindexStep = -1;

        List<GeometricPrimitive> primitives = new List<GeometricPrimitive>();

        Vector2 txtLogoPos;
        Color alphaColor = new Color(0, 0, 0, 0);
        Color bgColor = new Color(164, 166, 196, 255);

        //Scene2 colors
        Color darkMain = new Color(64, 65, 77, 255);
        Color mediumMain = new Color(228, 230, 252, 255);
        Color lightMain = new Color(236, 236, 252, 255);
        Color whiteMain = new Color(252, 254, 252, 255);

        //Scene2 cubes
        Vector3 cubesPos = new Vector3(-0.3f,0.3f,0.0f);
        float m_cubeSpacing = 0.35f;
        float m_yawByte = 0.01f, m_pitchByte = 0.015f, m_rollByte = 0.02f;
        float m_yawBit = 0.005f, m_pitchBit = 0.0075f, m_rollBit = 0.01f;

        //Scene2 flag
        Vector3 flagWorldPos = new Vector3(-2.403f,1.353f,0.0f);
        Matrix view, projection;
        /// <summary>
        /// Nine cube world matrices laid out as x + y*3. Index 8 is the bottom-right cube, which is
        /// spun by bitRotation and drawn white.
        /// </summary>
        Matrix[] world;
        Matrix cubesTranslation;
        Matrix byteRotation;
        Matrix bitRotation;
        Vector3 cameraPosition = new Vector3(0, 0, 2.5f);
		
		public BitByte(ContentManager content, GraphicsDevice g, SpriteBatch spriteBatch)
		{
			graphics = g;
            this.spriteBatch = spriteBatch;
            sceneWidth = graphics.Viewport.Width;
			sceneHeight = graphics.Viewport.Height;

			flagMesh = new BuildTexturedMesh(4.8f,2.7f,49,49);
			outMesh = new BuildTexturedMesh(4.8f,2.7f,49,49);

            txtLogoTex = content.Load<Texture2D>("Textures\\txtByteBitLogo");

            backgroundTex = new Texture2D(graphics, sceneWidth, sceneHeight);
            Color[] color = new Color[sceneWidth * sceneHeight];
            backgroundTex.GetData<Color>(color);
            for (int i = 0; i < sceneWidth * sceneHeight; i++)
            {
                color[i] = bgColor;
            }
            backgroundTex.SetData<Color>(color);
            // Centres the logo horizontally and puts its centre at one sixth of the height.
            // Integer division applies, so a 720-pixel viewport gives 720/12*2 = 120 before half
            // the logo height is subtracted.
            txtLogoPos = new Vector2(sceneWidth / 2 - txtLogoTex.Width / 2,                 sceneHeight / 12 * 2 - txtLogoTex.Height / 2);

            for (int j = 0; j < 9; j++)
            primitives.Add(new CubePrimitive(graphics, 0.2f));


            float aspectRatio = graphics.Viewport.AspectRatio;            
            effect = new BasicEffect(graphics);           

            world = new Matrix[9];
            cubesTranslation = Matrix.CreateTranslation(cubesPos);
            byteRotation = Matrix.CreateFromYawPitchRoll(m_yawByte, m_pitchByte, m_rollByte);
            bitRotation = Matrix.CreateFromYawPitchRoll(m_yawBit, m_pitchBit, m_rollBit);

            for (int y = 0; y < 3; y++)
            {
                float yVal = y*m_cubeSpacing;
                for (int x = 0; x < 3; x++)
                {
                    float xVal = x*m_cubeSpacing;
                                        
                    // CreateWorld with Forward and Up adds no rotation, so each matrix is a
                    // translation to cubesPos + (x*0.35, -y*0.35, 0). For example, x=2, y=2 gives
                    // (0.4, -0.4, 0), and rows go downward on screen.
                    world[x + y * 3] = cubesTranslation * Matrix.CreateWorld(new Vector3(xVal, -yVal, 0.0f),
                           Vector3.Forward, Vector3.Up);
                }
            }

            view = Matrix.CreateLookAt( cameraPosition, Vector3.Zero, Vector3.Up);
            projection = Matrix.CreatePerspectiveFieldOfView(1f, aspectRatio, 1f, 10);


            PresentationParameters pp = graphics.PresentationParameters;
            
            rndTarget = new RenderTarget2D(graphics, pp.BackBufferWidth, pp.BackBufferHeight, true, graphics.DisplayMode.Format, DepthFormat.Depth24);
            rndTarget2 = new RenderTarget2D(graphics, pp.BackBufferWidth, pp.BackBufferHeight, true, graphics.DisplayMode.Format, DepthFormat.Depth24);
            for (int x = 0; x < flagHeight; x++)
            {
                for (int y = 0; y < flagWidth; y++)
                {
                    // Here x is the row and y the column. Row 1, column 2 gives X phase 2*30 +
                    // 1*10 = 70 and Y phase 10. The wrap below only changes values when
                    // PosNegDirection is negative.
                    outMeshXoffsetArray[y + (x * flagWidth)] =  (y * outMeshXoffsetStep * PosNegDirection) + (x * outMeshYoffsetStep * PosNegDirection);
                    outMeshYoffsetArray[y + (x * flagWidth)] =  (x * outMeshYoffsetStep * PosNegDirection);
                    while (outMeshXoffsetArray[y + (x * flagWidth)] < 0)
                        outMeshXoffsetArray[y + (x * flagWidth)] += 360;
                    outMeshXoffsetArray[y + (x * flagWidth)] %=360;

                    while (outMeshYoffsetArray[y + (x * flagWidth)] < 0)
                        outMeshYoffsetArray[y + (x * flagWidth)] += 360;
                    outMeshYoffsetArray[y + (x * flagWidth)] %= 360;
                }
            }
		}
        public void Update(GameTime gameTime)
        {
            for (int i = 0; i < 8; i++)
            {
                // Pre-multiplying applies the rotation before the stored translation, so each cube
                // spins about its own centre rather than orbiting the origin. The angle grows by a
                // fixed amount per call, independent of gameTime.
                world[i] = byteRotation * world[i];
            }
            world[8] = bitRotation * world[8];


            //Draw Cubes
            graphics.SetRenderTarget(rndTarget);
            graphics.Clear(ClearOptions.Target | ClearOptions.Stencil, Color.Transparent, 1.0f, 0);
            spriteBatch.Begin();
            spriteBatch.Draw(txtLogoTex, txtLogoPos, Color.White);
            spriteBatch.End();
            
            for (int i = 0; i < 8; i++)
            {
                primitives[i].Draw(world[i], view, projection, mediumMain);
            }
            primitives[8].Draw(world[8], view, projection, whiteMain);
            graphics.SetRenderTarget(null);

            // flagTex and rndTarget are the same object, so its contents change whenever rndTarget
            // is redrawn.
            flagTex = rndTarget;
            //Build Flag Mesh

            for (int i = 0; i < flagWidth * flagHeight; i++)
            {
                // The X phase drives all three axes, with amplitudes 0.02, 0.03 and 0.04. X and Z
                // share the sine, so they move in step. Neighbouring vertices have different
                // phases, so the offsets form a travelling wave.
                outMesh.m_vertices[i].Position.X = flagMesh.m_vertices[i].Position.X + helper.Sin(outMeshXoffsetArray[i]) * 0.02f;
                outMesh.m_vertices[i].Position.Y = flagMesh.m_vertices[i].Position.Y + helper.Cos(outMeshXoffsetArray[i]) * 0.03f;
                outMesh.m_vertices[i].Position.Z = flagMesh.m_vertices[i].Position.Z + helper.Sin(outMeshXoffsetArray[i]) * 0.04f;

                outMeshXoffsetArray[i] += (outMeshXindexStep * PosNegDirection);
                outMeshYoffsetArray[i] += (outMeshYindexStep * PosNegDirection);

                // Wraps the phase after stepping down; for example, 0 minus 2 gives -2, which
                // becomes 358.
                while (outMeshXoffsetArray[i] < 0)
                    outMeshXoffsetArray[i] += 360;
                outMeshXoffsetArray[i] %= 360;

                while (outMeshYoffsetArray[i] < 0)
                    outMeshYoffsetArray[i] += 360;
                outMeshYoffsetArray[i] %= 360;
            }

            // rndTarget was unbound above before being sampled here, because a render target
            // cannot be read as a texture while it is bound.
            graphics.SetRenderTarget(rndTarget2);
            graphics.Clear(ClearOptions.Target | ClearOptions.Stencil, Color.Transparent, 1.0f, 0);

            // Places the mesh at flagWorldPos with its forward axis along +Y and its up axis along
            // +Z. The diffuse colour below tints the sampled texture.
            effect.World = Matrix.CreateWorld(flagWorldPos, -Vector3.Down, -Vector3.Forward);
            effect.View = view;
            effect.Projection = projection;           
            effect.TextureEnabled = true;
            effect.Texture = flagTex;
            effect.DiffuseColor = mediumMain.ToVector3();
            effect.Alpha = 1.0f;

            // This device blend state stays in force for later draws on the same device until
            // something changes it.
            graphics.BlendState = BlendState.NonPremultiplied;

            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Apply();
                graphics.DrawUserIndexedPrimitives<VertexPositionNormalTexture>(
                    PrimitiveType.TriangleList, outMesh.m_vertices, 0, outMesh.m_numVertices,
                    outMesh.m_indices, 0, outMesh.m_numTriangles,
                    VertexPositionNormalTexture.VertexDeclaration);
            }

            graphics.SetRenderTarget(null);

            movingFlagTex = rndTarget2;
        }        
	}
}
