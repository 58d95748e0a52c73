/*
 * Runs one intro scene: a background with a moving lens, a rocking trash can, and a loading bar
 * that fills and then zooms outward. It also shows a caption that bounces onto the bar and later
 * flies off to the right. Outside code starts each animation by setting its write-only flag, and
 * Update clears the fade, bar, zoom and caption flags itself once those animations finish, so the
 * caller sequences the scene. Update advances every running animation from elapsed milliseconds
 * and rebuilds the lens texture from background pixels. Draw then paints all layers, with a black
 * overlay last whose tint fades the scene in.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Scene2 {
	class Scene1 {
		/// <summary>
		/// Milliseconds between lens steps; the lens counter is reset to this after each step, so
		/// the lens moves at most once per 10 ms.
		/// </summary>
		const float lensUpdateTime = 10f;
		/// <summary>
		/// Delay in milliseconds before the fade starts; the fade counter is never reset, so once
		/// it runs out the fade steps on every update.
		/// </summary>
		const float sceneFadeInTime = 70f;
		/// <summary>
		/// Side in pixels of the square background patch the lens samples and of the texture it
		/// writes.
		/// </summary>
		const int lensDiameter = 300;
		/// <summary>
		/// Used only as an argument to the Lens constructor.
		/// </summary>
		const int magnificationFactor = 70;
		private Texture2D backgroundTex, trashcanTex, loadingtrashtextTex, loadingbarbaseTex, loadingbarfillerTex, loadingbartextTex;
		private Texture2D blackTex, lensTex;
		private int sceneWidth, sceneHeight;
		private float lastUpdateTime;

		//Text and other static crap
		private Rectangle trashcanRect, trashcanPos;
		private Vector2 trashcanOrigin;
		private float trashcanRotationSinAngle;
		private float trashcanRotation;
		private float trashcanTimeTicks;
		private bool isanimatingTrash = false;

		private Vector2 loadingtrashTextPos;
		private Rectangle loadingbarBasePos, loadingbarFillerRect, loadingbarFillerPos;
		private float loadingbarTimeTicks;
		private bool isanimatingLoadingBar = false;

		private Vector2 loadingbarTextPos;
		private float loadingbarTextTimeTicks;
		private bool isanimatingLoadingBarText = false;

		//Animation Bools
        private bool isanimatingFadeIn = false;
        public bool isAnimatingFadeIn {
            set { isanimatingFadeIn = value;}
        }
        private bool isanimatingLens = false;
        public bool isAnimatingLens {
            set { isanimatingLens = value;}
        }
		public bool isAnimatingTrash {
			set { isanimatingTrash = value; }
		}
		public bool isAnimatingLoadingBar {
			set { isanimatingLoadingBar = value; }
		}
		public bool isAnimatingLoadingBarText {
			set { isanimatingLoadingBarText = value; }
		}
		private bool isanimatingFillerZoom = false;
		public bool isAnimatingFillerZoom {
			set { isanimatingFillerZoom = value; }
		}
		private bool isanimatingLBarTxtRemove = false;
		public bool isAnimatingLBarTxtRemove {
			set { isanimatingLBarTxtRemove = value; }
		}

		//Scene fade in/out blend
		Color blendColor = new Color(255, 255, 255, 255);

		Vector2 lensPos = new Vector2(600, 350);
		Vector2 lensMoveVector = new Vector2(1, 3);
        private float lensUpdateTimeTick = lensUpdateTime;
        private float sceneFadeInTimeTicks = sceneFadeInTime;

		/// <summary>
		/// Reused output buffer holding one Color per lens pixel, row by row (300 * 300 = 90000
		/// entries).
		/// </summary>
		Color[] lensColors = new Color[(lensDiameter * lensDiameter)];
		Lens lensEffect = new Lens(lensDiameter, magnificationFactor, false);
		
		//Props! Fucking props man, I hate them
		float trashcanRotationSpeed = 2;
		float trashcanAnimateTicks = 500;

		int loadingbarFillerSpeed = 2;
		float loadingbarAnimateTicks = 500;

		float loadingbarTextSpeed = 5;
		/// <summary>
		/// Caption velocity in pixels per update, where positive moves left and negative moves
		/// right; the bounce-in and the removal share it, so removal starts from whatever velocity
		/// the bounce left behind.
		/// </summary>
		float loadingbarTextVelocity = 2;
		float loadingbarTextBounceReduction = 0.1f;
		float loadingbarTextAnimateTicks = 200;

        public Scene1(ContentManager content, GraphicsDevice graphics) {
            //Assign width and Height
            sceneWidth = graphics.Viewport.Width;
            sceneHeight = graphics.Viewport.Height;

            lensTex = new Texture2D(graphics, lensDiameter, lensDiameter);

            //Load textures
            backgroundTex = content.Load<Texture2D>("Textures\\background6");
			trashcanTex = content.Load<Texture2D>("Textures\\trashcan");
			blackTex = content.Load<Texture2D>("Textures\\black");
			loadingtrashtextTex = content.Load<Texture2D>("TextTextures\\txtLoadingTrash");
			loadingbarbaseTex = content.Load<Texture2D>("Textures\\loaderbarbase");
			loadingbarfillerTex = content.Load<Texture2D>("Textures\\loaderbarfiller");
			loadingbartextTex = content.Load<Texture2D>("TextTextures\\txtMinorBugs");

			trashcanRect = new Rectangle(0, 0, trashcanTex.Width, trashcanTex.Height);
			// Because trashcanOrigin is the texture centre, this is where the can's centre lands;
			// integer division runs first, e.g. a width of 1280 gives 1280/6*2 = 426.
			trashcanPos = new Rectangle(sceneWidth/6*2, sceneHeight/2, trashcanTex.Width, trashcanTex.Height);
			trashcanOrigin = new Vector2(trashcanTex.Width/2, trashcanTex.Height/2);

			// Centres the caption horizontally on the 4/6 line, at 5/12 of the height.
			loadingtrashTextPos = new Vector2(sceneWidth/6*4-loadingtrashtextTex.Width/2, sceneHeight/12 * 5);

			// The bar's left edge is computed from the caption texture's width, not the bar's, so
			// the bar lines up with the caption's left edge one twelfth of the height lower.
			loadingbarBasePos = new Rectangle(sceneWidth / 6 * 4 - loadingtrashtextTex.Width / 2, sceneHeight / 12 * 6, loadingbarbaseTex.Width, loadingbarbaseTex.Height);
			loadingbarFillerRect = new Rectangle(0, 0, loadingbarbaseTex.Width, loadingbarbaseTex.Height);
			// The filler sits 1 px inside the base on each side and starts at width 0; the whole
			// filler texture is stretched into this rectangle.
			loadingbarFillerPos = new Rectangle(loadingbarBasePos.X + 1, loadingbarBasePos.Y + 1, 0, loadingbarbaseTex.Height - 2);

			// Starts at the right edge of the scene, so the caption enters from off screen.
			loadingbarTextPos = new Vector2(sceneWidth, loadingbarBasePos.Y);
        }

        public void Update(GameTime gametime, GraphicsDevice graphics) {
			// Each counter drops by the frame's elapsed milliseconds; each animation checks its
			// counter against a threshold and then resets it.
			trashcanTimeTicks -= gametime.ElapsedGameTime.Milliseconds;
			loadingbarTimeTicks -= gametime.ElapsedGameTime.Milliseconds;
			lensUpdateTimeTick -= gametime.ElapsedGameTime.Milliseconds;
            sceneFadeInTimeTicks -= gametime.ElapsedGameTime.Milliseconds;

			//Scene fade in/out
			if(isanimatingFadeIn && sceneFadeInTimeTicks <= 0) {
                // Takes 1 from every channel of the overlay tint per update; starting at 255 it
                // reaches alpha 0 after 255 steps, and stopping there keeps the bytes from
                // wrapping back to 255.
                byte factor = 1;
                blendColor.R -= factor;
                blendColor.G -= factor;
                blendColor.B -= factor;
                blendColor.A -= factor;

                if(blendColor.A < 1)
                    isanimatingFadeIn = false;
            }

			// The counter starts at 0 and is reset to 0 after each step, so against the 500 ms
			// threshold the can moves on every update while the flag is set.
			if (isanimatingTrash && trashcanTimeTicks < trashcanAnimateTicks) {
				//Spin that trashcan round round round
				if (trashcanRotationSinAngle < 360) {
					trashcanRotationSinAngle += trashcanRotationSpeed;
				}
				else {
					trashcanRotationSinAngle = 0;
				}
				// The angle runs from 0 to 360 degrees in steps of 2 and its sine is scaled by
				// 0.1, so the can rocks between -0.1 and +0.1 radians; e.g. an angle of 90 gives
				// 0.1.
				trashcanRotation = (float)Math.Sin(MathHelper.ToRadians(trashcanRotationSinAngle)) * 0.1f;
				trashcanTimeTicks = 0;
			}

			if (isanimatingLoadingBar && loadingbarTimeTicks < loadingbarAnimateTicks) { 
				//Increment Filler Rect
				loadingbarFillerPos.Width += loadingbarFillerSpeed;
				// Setting the counter to one frame's milliseconds keeps it under the 500 ms
				// threshold, so the bar grows on the next update as well.
				loadingbarTimeTicks = gametime.ElapsedGameTime.Milliseconds;

				//End the loading bar anim when the filler rect exceeds max width
				if (loadingbarFillerPos.Width > sceneWidth) {
					isanimatingLoadingBar = false;
				}
			}
			
			// Positive velocity moves the text left. Each update adds 0.15 leftward, and moving
			// past the bar's left edge reverses it minus 0.1, so every bounce is weaker.
			if (isanimatingLoadingBarText && loadingbarTextTimeTicks < loadingbarTextAnimateTicks) {
				//Bouncy bouncy fun fun
				if (loadingbarTextPos.X < loadingbarBasePos.X && loadingbarTextVelocity > 0) {
					loadingbarTextVelocity = -(loadingbarTextVelocity - loadingbarTextBounceReduction);
				}
				loadingbarTextVelocity += 0.15f;
				loadingbarTextVelocity = MathHelper.Clamp(loadingbarTextVelocity, -loadingbarTextSpeed, loadingbarTextSpeed);
				loadingbarTextPos.X -= loadingbarTextVelocity;
				loadingbarTimeTicks = gametime.ElapsedGameTime.Milliseconds;

				//End the loading bar text anim when the velocity is almost 0 on the bar
				if (loadingbarTextVelocity < 0.5f && loadingbarTextVelocity > -0.5 && loadingbarTextPos.X <= loadingbarBasePos.X) {
					isanimatingLoadingBarText = false;
				}
			}

			// Runs in two phases: first both side edges move out 4 px per update (X down 4, width
			// up 8) until X reaches -100, then the top and bottom edges do the same until Y
			// reaches -100 or the height reaches the scene height plus 200.
			if (isanimatingFillerZoom && loadingbarTimeTicks < loadingbarAnimateTicks) {
				//Increment Filler Rect
				if (loadingbarFillerPos.X > -100) {
					loadingbarFillerPos.X -= loadingbarFillerSpeed * 2;
					loadingbarFillerPos.Width += loadingbarFillerSpeed * 4;
				}
				else {
					if (loadingbarFillerPos.Y > -100 && loadingbarFillerPos.Height < sceneHeight + 200) {
						loadingbarFillerPos.Y -= loadingbarFillerSpeed * 2;
						loadingbarFillerPos.Height += loadingbarFillerSpeed * 4;
					}
					else {
						isanimatingFillerZoom = false;
					}
				}
				loadingbarTimeTicks = gametime.ElapsedGameTime.Milliseconds;
			}

			if (isanimatingLBarTxtRemove && loadingbarTextTimeTicks < loadingbarTextAnimateTicks) {
				//Accelerate the text off to the right
				loadingbarTextVelocity -= 0.15f;
				// Velocity drops by 0.15 per update and is floored at -5, so the caption
				// accelerates to the right; e.g. from 0 it needs 34 updates to reach full speed.
				loadingbarTextVelocity = Math.Max(loadingbarTextVelocity, -loadingbarTextSpeed);
				loadingbarTextPos.X -= loadingbarTextVelocity;
				loadingbarTimeTicks = gametime.ElapsedGameTime.Milliseconds;

				//End the loading bar text anim when the text has left the screen
				if (loadingbarTextPos.X > sceneWidth) {
					isanimatingLBarTxtRemove = false;
				}
			}

            //Circle motion update
            if(isanimatingLens && lensUpdateTimeTick <= 0) {
                Color[] lensBG = new Color[(lensDiameter * lensDiameter)];
                // Moves the lens by (1, 3) pixels per step and reverses an axis when the patch
                // would leave the scene; clamping one pixel inside the far edge keeps the 300 px
                // sample rectangle within the scene.
                lensPos += lensMoveVector;
                if(lensPos.X >= sceneWidth - lensTex.Width) {
                    lensPos.X = sceneWidth - lensTex.Width - 1;
                    lensMoveVector.X = -lensMoveVector.X;
                }
                if(lensPos.Y >= sceneHeight - lensTex.Height) {
                    lensPos.Y = sceneHeight - lensTex.Height - 1;
                    lensMoveVector.Y = -lensMoveVector.Y;
                }
                if(lensPos.X < 0) {
                    lensPos.X = 0;
                    lensMoveVector.X = -lensMoveVector.X;
                }
                if(lensPos.Y < 0) {
                    lensPos.Y = 0;
                    lensMoveVector.Y = -lensMoveVector.Y;
                }
                // Copies the background pixels under the lens into lensBG, row by row, 300 per
                // row.
                backgroundTex.GetData(0, new Rectangle((int)lensPos.X, (int)lensPos.Y, lensDiameter, lensDiameter), lensBG, 0, (lensDiameter * lensDiameter));

				int resIndex = 0;
				for(int y = 0; y < lensDiameter; y++) {
                    for(int x = 0; x < lensDiameter; x++) {
						// For each output pixel, the Lens indexer returns the index of the sampled
						// patch pixel to copy, so the lens shows a remapped view of the background
						// beneath it.
						lensColors[resIndex] = lensBG[lensEffect[resIndex]];
                        resIndex++;
                    }
                }
				// XNA rejects SetData on a texture that is bound to the device, so slot 0 is
				// cleared first.
				graphics.Textures[0] = null;
                lensTex.SetData(lensColors);
                lensUpdateTimeTick = lensUpdateTime;
            }
            lastUpdateTime = gametime.ElapsedGameTime.Milliseconds;
        }

        public void Draw(GraphicsDevice graphics, SpriteBatch spriteBatch) {
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.AlphaBlend);
            spriteBatch.Draw(backgroundTex, new Vector2(0, 0), Color.White);
            // Drawn at the same position it was sampled from, so the remapped patch covers the
            // area it was taken from.
            spriteBatch.Draw(lensTex, lensPos, Color.White);
			// Rotation is applied about trashcanOrigin, the texture centre.
			spriteBatch.Draw(trashcanTex, trashcanPos, trashcanRect, Color.White, trashcanRotation, trashcanOrigin, SpriteEffects.None, 0);
			spriteBatch.Draw(loadingtrashtextTex, loadingtrashTextPos, Color.White);
			spriteBatch.Draw(loadingbarbaseTex, loadingbarBasePos, Color.White);
			spriteBatch.Draw(loadingbarfillerTex, loadingbarFillerPos, loadingbarFillerRect, Color.White);
			spriteBatch.Draw(loadingbartextTex, loadingbarTextPos, Color.White);
            // Drawn last, over everything else; its tint starts fully opaque and the fade lowers
            // it toward transparent, revealing the scene.
            spriteBatch.Draw(blackTex, new Vector2(0,0), blendColor);
            spriteBatch.End();
        }
    }
}
