/*
 * Scrolls a text from right to left one character at a time, with each glyph riding a wave along
 * the Y axis at its own phase and with optional rotation. The constructor keeps a reference to the
 * caller's StringBuilder. Init must run before Update or Draw because it sizes the per-character
 * arrays to the text's current length, and it returns false for empty text. Update and Draw loop
 * over the builder's current length, so the text must not grow after Init.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Helper;

using System;

namespace Scene2 {
	class SinusTextScroller {
		private SpriteFont spriteFont;
		private StringBuilder chars;
		private Vector2[] charPos;
		private float[] charXOffsetIndex, charYOffsetIndex;
		private float[] charRotationIndex;
		private Color[] charColor;
		private Helper.Helper helper = new Helper.Helper(1);
		private Random rnd = new Random();

		private int yPosOffset = 633, spacing = 30, speed = 6;
		private int xOffsetIndex = 1, yOffsetIndex = 40, rotOffsetIndex = 1;
		private int waveHeight = 20, waveSpeed = 6;
		private bool rotCCW = true;

		private int charSpeed, charSpacing;
		private Color color;
		public Vector2 rotOrigin = new Vector2(0, 0);
		public float rotateHeight;

		private int showCapXMAX = 1300, showCapXMIN = -10;

		public SinusTextScroller(SpriteFont font, Color fontColor, ref StringBuilder scrollerText) {
			spriteFont = font;
			chars = scrollerText;
			color = fontColor;
			// Forces the font colour to be opaque, whatever alpha the caller passed.
			color.A = 255;
		}

		public bool Init(Viewport viewport) {
			if (chars.Length <= 0)
				return false;

			charSpacing = spacing;
			charSpeed = speed;

			charPos = new Vector2[chars.Length];
			charXOffsetIndex = new float[chars.Length];
			charYOffsetIndex = new float[chars.Length];
			charRotationIndex = new float[chars.Length];
			charColor = new Color[chars.Length];

			for (int i = 0; i < chars.Length; i++) {
				// Each character's phase lags the previous one and is wrapped into (0, 360] by
				// adding 360; e.g. i = 0 gives 360, and i = 10 gives -400 + 720 = 320.
				float xOffIndex = i * -xOffsetIndex, yOffIndex = i * -yOffsetIndex;
				while (xOffIndex <= 0) {
					xOffIndex += 360;
				}
				while (yOffIndex <= 0) {
					yOffIndex += 360;
				}

				float rotOffsetIndex;
				if (rotCCW) {
					rotOffsetIndex = i * -this.rotOffsetIndex;
					while (rotOffsetIndex <= 0) {
						rotOffsetIndex += 360;
					}
				}
				else {
					rotOffsetIndex = i * this.rotOffsetIndex;
					rotOffsetIndex %= 360;
				}


				// Characters start 30 px apart beyond the right edge, so the text enters one glyph
				// at a time.
				charPos[i] = new Vector2(viewport.Width + i * charSpacing, yPosOffset);
				charXOffsetIndex[i] = xOffIndex;
				charYOffsetIndex[i] = yOffIndex;
				charRotationIndex[i] = rotOffsetIndex;
				charColor[i] = color;

				// Colours are chosen by position in the text, not by character; indices outside
				// these ranges keep the font colour.
				if ((i >= 14 && i <= 27) || i == 163 || i == 167) {
					charColor[i] = Color.Yellow;
				}
				else if ((i >= 124 && i <= 132) || i == 164 || i == 168 || (i >= 347 && i <= 352) || (i >= 364 && i <= 368) || (i >= 377 && i <= 383) || (i >= 392 && i <= 405)) {
					charColor[i] = Color.Red;
				}
				else if (i == 165 || i == 169) {
					charColor[i] = Color.Green;
				}
				else if (i == 166 || i == 170) {
					charColor[i] = Color.Blue;
				}
				else if ((i >= 369 && i <= 376) || (i >= 384 && i <= 391)) {
					charColor[i] = Color.White;
				}
			}

			return true;
		}

		public void Update() {
			for (int i = 0; i < chars.Length; i++) {
				charPos[i].X -= charSpeed;
				// Moves each glyph 6 px left per update; Y is 633 plus helper.Cos of the phase
				// times 20, and rotation follows helper.Sin of the same phase times rotateHeight,
				// which stays 0 unless set.
				charPos[i].Y = yPosOffset + helper.Cos(charYOffsetIndex[i]) * waveHeight;
				charRotationIndex[i] = helper.Sin(charYOffsetIndex[i]) * rotateHeight;
				// Advances each phase by 6 and wraps it at 360; neighbouring characters stay 40
				// apart, which forms the wave.
				charYOffsetIndex[i] = (charYOffsetIndex[i] + waveSpeed) % 360;
			}
		}


		public void Draw(SpriteBatch spriteBatch) {
			for (int i = 0; i < chars.Length; i++) {
				// Only glyphs whose X lies strictly between -10 and 1300 are drawn.
				if (charPos[i].X > showCapXMIN && charPos[i].X < showCapXMAX) {
					// Each glyph is rotated about rotOrigin, which by default is its top-left
					// corner.
					spriteBatch.DrawString(spriteFont, chars[i].ToString(), charPos[i], charColor[i], charRotationIndex[i], rotOrigin, 1, SpriteEffects.None, 1);
				}
			}
		}
	}
}
