/*
 * Keeps a scene's background texture and two fuzzy lines, and exposes write-only switches that
 * forward to both lines: fading them out, resetting their color, or clearing and restarting their
 * drawing before flagging code or music animation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Scene2
{
    partial class Scene3
    {
        const float updateFadeBG = 100.0f;

        const float updateLinesTime = 1.0f;

        const int penNumber = 5;

        const float updateLineFadeout = 20;

        int sceneWidth, sceneHeight;

        Texture2D backgroundTex;

        FuzzyLine fuzzyLine1, fuzzyLine2;

        bool showBG, isanimatingBG, isanimatingCode1, isanimatingCode2, isanimatingMusic1, isanimatingMusic2;

        public bool BGfadeOut = false;

        bool isLineFadeout = false;

        public Color BGBlendColor 
        {
            set { bgColor = value; }
        }

        public bool LineFadeout 
        { 
            // Both fuzzy lines must already exist, since this setter writes to them directly.
            set 
            {
                isLineFadeout = value;
                fuzzyLine1.fadeoutLine = value;
                fuzzyLine2.fadeoutLine = value;
            }        
        }

        public bool resetLineColor
        {
            // The assigned value is ignored; assigning either true or false resets both lines'
            // colors.
            set
            { 
                fuzzyLine1.resetLineColor();
                fuzzyLine2.resetLineColor();
            }
        }

        int letterIndex1, letterIndex2, index1, index2;

        Color bgColor;

        public bool isAnimatingBG 
        { 
            get { return isanimatingBG; }
            // Any assignment also sets showBG to true, so assigning false stops the animation
            // without hiding the background.
            set 
            {
                    isanimatingBG = value;
                    showBG = true;
            }
        }

        public bool isAnimatingCode 
        {
            set 
            { 
                // Both lines are cleared and restarted even when false is assigned; only the two
                // flags take the value.
                fuzzyLine1.ClearDraw();
                fuzzyLine1.StartNewDraw();

                fuzzyLine2.ClearDraw();
                fuzzyLine2.StartNewDraw();

                isanimatingCode1 = value;
                isanimatingCode2 = value;

            } 
        
        }

        public bool isAnimatingMusic 
        { 
            set
            {
                // This does the same restart as isAnimatingCode but sets the music flags.
                fuzzyLine1.ClearDraw();
                fuzzyLine1.StartNewDraw();

                fuzzyLine2.ClearDraw();
                fuzzyLine2.StartNewDraw();

                isanimatingMusic1 = value;
                isanimatingMusic2 = value;
            }
        }
    }
}
