/*
 * Runs one scene made of several effects: moving bars that give way to a background, a fading
 * logo, a sine text scroller, metaballs, and a dot tunnel that slides in, grows rings along a
 * fixed path and slides back out. Outside code starts each effect by setting the public flags and
 * properties, and their setters pass values on to the child objects. Update advances the
 * animations, clears each animating flag when its effect ends, and turns on the effects that
 * follow, such as the background and scroller once the bars stop. Most effects step on their own
 * millisecond countdowns rather than once per frame. Draw reads the same flags and renders in
 * three sprite batches whose order and blend states decide the layering.
 */
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace Scene2
{
    /// <summary>
    /// Owns every child effect and all the flags that sequence them. The constructor must run
    /// before any setter or Update call, because the setters and Update reach into the child
    /// objects it creates. The ring path index only ever moves forward, so the ring animation plays
    /// once per instance.
    /// </summary>
    class Scene2
    {
        /// <summary>
        /// Loaded in the constructor and used twice: MovingBars receives it, and Draw paints it at
        /// backgroundPos once the bars have finished.
        /// </summary>
        Texture2D background;

        /// <summary>
        /// Top-left corner of the screen; the background is drawn there unscaled.
        /// </summary>
        Vector2 backgroundPos = new Vector2(0,0);
        /// <summary>
        /// Its IsMoving flag is written through isAnimatingBars and read back in Update to find out
        /// when the bars have stopped on their own.
        /// </summary>
        MovingBars mBars;
        /// <summary>
        /// Updated on every Update call while isUpdateLogo is true; its getMovingFlagTex texture is
        /// what Draw paints as the logo.
        /// </summary>
        BitByte bitByte;
        /// <summary>
        /// Logo position, set to the screen origin in the constructor and not changed afterwards in
        /// this class.
        /// </summary>
        Vector2 bitBytePos;
        /// <summary>
        /// Loaded in the constructor and passed to SinusTextScroller, which draws the scrolling
        /// text with it.
        /// </summary>
        SpriteFont scrollerFont;
        /// <summary>
        /// Filled by the constructor before the scroller is built. The appended pieces are joined
        /// exactly as written, with no separator added between them.
        /// </summary>
        StringBuilder scrollerText = new StringBuilder();
        /// <summary>
        /// Stepped every scrollerSpeed milliseconds, and its rotateHeight and rotOrigin are nudged
        /// every scrollerRotateChange milliseconds while the scroller is shown.
        /// </summary>
        SinusTextScroller scroller;
        /// <summary>
        /// Updated every metaBallSpeed milliseconds while isShowingMetaballs is true, and drawn
        /// last so it sits above every other layer.
        /// </summary>
        MetaBall metaballs;

        // SPEED CONSTANTS!!!
        private static float dotTunnelSpeed = 30f;
        /// <summary>
        /// Milliseconds between two rings added along dotTunnelAnimatePath.
        /// </summary>
        private static float dotTunnelNewRingSpeed = 30f;
        /// <summary>
        /// Milliseconds between two scroller steps.
        /// </summary>
        private static float scrollerSpeed = 25f;
        /// <summary>
        /// Milliseconds between two metaball updates.
        /// </summary>
        private static float metaBallSpeed = 35f;
        /// <summary>
        /// Milliseconds between two nudges of the scroller's rotation values, so one nudge per
        /// second.
        /// </summary>
        private static float scrollerRotateChange = 1000f;

        // ACTUAL SPEED TICKS... cut by the elapsed game time
        private float dotTunnelSpeedTicks = dotTunnelSpeed;
        /// <summary>
        /// Countdown to the next ring. Each countdown starts at its full interval, so an effect's
        /// first step comes one full interval after timing begins.
        /// </summary>
        private float dotTunnelNewRingTick = dotTunnelNewRingSpeed;
        /// <summary>
        /// Countdown to the next scroller step; reset to scrollerSpeed each time it fires.
        /// </summary>
        private float scrollerSpeedTicks = scrollerSpeed;
        /// <summary>
        /// Countdown to the next metaball update; reset to metaBallSpeed each time it fires.
        /// </summary>
        private float metaBallSpeedTicks = metaBallSpeed;
        /// <summary>
        /// Countdown to the next scroller rotation nudge; reset to scrollerRotateChange each time
        /// it fires.
        /// </summary>
        private float scrollerRotateChangeTicks = scrollerRotateChange;

        /// <summary>
        /// Tint for the logo. Update keeps all four channels equal, and they start at zero, so the
        /// logo cannot be seen until the fade-in has raised them.
        /// </summary>
        Color bitByteDrawColor = new Color(0, 0, 0, 0);
        /// <summary>
        /// RGB equals darkMain with a low alpha of 40. It is drawn in the additive batch, so it
        /// adds a faint layer of light over whatever lies beneath.
        /// </summary>
        Color scrollerColor = new Color(64, 65, 77, 40);
        /// <summary>
        /// Distance the tunnel's offset moves along X on each tunnel tick: the move-in adds it and
        /// the move-out subtracts it.
        /// </summary>
        Vector2 dotTunnelMoveVeloc  = new Vector2(20, 0);
        /// <summary>
        /// Colour given to every ring added along the path: opaque, with only a dark green
        /// component.
        /// </summary>
        Color dotTunnelStartColor = new Color(0, 30, 0, 255);
        /// <summary>
        /// Public; this class writes its dotPosOffset directly to slide the tunnel in and out.
        /// </summary>
        public DotTunnel dotTunnel;
        /// <summary>
        /// Area handed to the DotTunnel constructor. Its width of 1080 is the same distance the
        /// move-in and move-out offsets cover.
        /// </summary>
        Rectangle dotTunnelPos;
        /// <summary>
        /// Screen points where rings are placed, one point per new-ring tick and in array order.
        /// Some X values go as low as -12, so a few rings sit just past the left edge. The array
        /// length sets how long the ring animation lasts: each point takes at least
        /// dotTunnelNewRingSpeed milliseconds.
        /// </summary>
        Vector2[] dotTunnelAnimatePath = new Vector2[]{
                    new Vector2(565,359), new Vector2(564,358), new Vector2(555,344), 
                    new Vector2(544,336), new Vector2(541,335), new Vector2(537,335), 
                    new Vector2(528,338), new Vector2(518,342), new Vector2(509,345), 
                    new Vector2(498,349), new Vector2(493,350), new Vector2(485,352),
                    new Vector2(479,355), new Vector2(471,358), new Vector2(460,363), 
                    new Vector2(444,370), new Vector2(432,374), new Vector2(422,378),
                    new Vector2(410,382), new Vector2(398,386), new Vector2(383,391), 
                    new Vector2(362,397), new Vector2(345,401), new Vector2(333,402),
                    new Vector2(321,403), new Vector2(310,403), new Vector2(295,403), 
                    new Vector2(283,400), new Vector2(272,396), new Vector2(261,390),
                    new Vector2(248,381), new Vector2(237,369), new Vector2(228,354), 
                    new Vector2(221,340), new Vector2(216,327), new Vector2(213,318), 
                    new Vector2(213,313), new Vector2(213,308), new Vector2(214,300), 
                    new Vector2(217,294), new Vector2(222,285), new Vector2(228,279), 
                    new Vector2(235,273), new Vector2(243,269), new Vector2(250,264), 
                    new Vector2(259,261), new Vector2(268,261), new Vector2(280,261), 
                    new Vector2(291,263), new Vector2(305,267), new Vector2(321,274), 
                    new Vector2(333,281), new Vector2(342,289), new Vector2(349,295), 
                    new Vector2(358,305), new Vector2(369,314), new Vector2(381,324),
                    new Vector2(389,332), new Vector2(395,338), new Vector2(401,346), 
                    new Vector2(407,353), new Vector2(413,359), new Vector2(422,366), 
                    new Vector2(433,374), new Vector2(449,384), new Vector2(463,391),
                    new Vector2(477,398), new Vector2(493,405), new Vector2(506,410), 
                    new Vector2(521,415), new Vector2(539,419), new Vector2(559,425), 
                    new Vector2(575,427), new Vector2(589,429), new Vector2(597,429), 
                    new Vector2(608,429), new Vector2(618,427), new Vector2(629,422), 
                    new Vector2(640,417), new Vector2(652,408), new Vector2(662,395), 
                    new Vector2(668,384), new Vector2(675,377), new Vector2(680,371), 
                    new Vector2(684,364), new Vector2(691,356), new Vector2(696,350),
                    new Vector2(704,343), new Vector2(715,331), new Vector2(728,319), 
                    new Vector2(741,311), new Vector2(749,308), new Vector2(756,308),
                    new Vector2(766,308), new Vector2(777,308), new Vector2(786,310), 
                    new Vector2(798,315), new Vector2(814,323), new Vector2(825,329),
                    new Vector2(834,334), new Vector2(842,337), new Vector2(850,341), 
                    new Vector2(857,345), new Vector2(867,349), new Vector2(877,354),
                    new Vector2(885,356), new Vector2(892,358), new Vector2(900,361), 
                    new Vector2(905,363), new Vector2(914,366), new Vector2(922,368),
                    new Vector2(931,369), new Vector2(942,369), new Vector2(950,369), 
                    new Vector2(955,369), new Vector2(960,365), new Vector2(965,360), 
                    new Vector2(968,351), new Vector2(969,343), new Vector2(970,336), 
                    new Vector2(969,326), new Vector2(966,317), new Vector2(963,309), 
                    new Vector2(957,300), new Vector2(950,292), new Vector2(943,283), 
                    new Vector2(933,274), new Vector2(921,267), new Vector2(907,262), 
                    new Vector2(895,259), new Vector2(885,259), new Vector2(874,258), 
                    new Vector2(860,260), new Vector2(848,261), new Vector2(833,265),
                    new Vector2(816,270), new Vector2(798,276), new Vector2(781,281), 
                    new Vector2(763,289), new Vector2(749,296), new Vector2(736,304), 
                    new Vector2(723,312), new Vector2(711,321), new Vector2(701,329), 
                    new Vector2(690,338), new Vector2(681,343), new Vector2(672,348), 
                    new Vector2(662,353), new Vector2(650,357), new Vector2(633,361), 
                    new Vector2(618,363), new Vector2(601,363), new Vector2(584,363), 
                    new Vector2(564,360), new Vector2(540,352), new Vector2(518,344), 
                    new Vector2(488,332), new Vector2(469,326), new Vector2(449,319), 
                    new Vector2(426,312), new Vector2(398,304), new Vector2(369,295), 
                    new Vector2(338,288), new Vector2(317,285), new Vector2(306,285), 
                    new Vector2(296,285), new Vector2(284,289), new Vector2(267,295), 
                    new Vector2(252,303), new Vector2(235,314), new Vector2(221,322), 
                    new Vector2(205,331), new Vector2(192,339), new Vector2(182,350), 
                    new Vector2(168,363), new Vector2(153,377), new Vector2(143,387), 
                    new Vector2(135,398), new Vector2(127,412), new Vector2(118,426), 
                    new Vector2(111,441), new Vector2(106,460), new Vector2(104,470), 
                    new Vector2(104,481), new Vector2(107,494), new Vector2(110,501), 
                    new Vector2(115,514), new Vector2(124,527), new Vector2(133,538), 
                    new Vector2(143,549), new Vector2(158,560), new Vector2(169,567), 
                    new Vector2(181,574), new Vector2(204,582), new Vector2(225,586), 
                    new Vector2(241,588), new Vector2(252,589), new Vector2(267,589), 
                    new Vector2(273,589), new Vector2(290,589), new Vector2(306,588), 
                    new Vector2(319,588), new Vector2(332,588), new Vector2(350,584), 
                    new Vector2(361,582), new Vector2(370,579), new Vector2(379,573), 
                    new Vector2(391,566), new Vector2(406,558), new Vector2(421,551), 
                    new Vector2(436,546), new Vector2(457,541), new Vector2(480,537), 
                    new Vector2(503,534), new Vector2(531,533), new Vector2(546,533), 
                    new Vector2(560,534), new Vector2(575,537), new Vector2(589,540), 
                    new Vector2(601,544), new Vector2(618,548), new Vector2(626,550), 
                    new Vector2(641,554), new Vector2(652,555), new Vector2(661,555), 
                    new Vector2(669,555), new Vector2(675,555), new Vector2(679,552), 
                    new Vector2(684,547), new Vector2(690,539), new Vector2(693,529), 
                    new Vector2(695,525), new Vector2(696,519), new Vector2(696,513), 
                    new Vector2(696,507), new Vector2(695,500), new Vector2(691,491), 
                    new Vector2(686,483), new Vector2(674,474), new Vector2(663,468), 
                    new Vector2(648,465), new Vector2(632,463), new Vector2(615,463), 
                    new Vector2(599,463), new Vector2(578,463), new Vector2(560,463), 
                    new Vector2(543,463), new Vector2(519,462), new Vector2(490,459), 
                    new Vector2(459,455), new Vector2(422,450), new Vector2(403,446), 
                    new Vector2(382,441), new Vector2(368,438), new Vector2(359,435), 
                    new Vector2(352,432), new Vector2(344,424), new Vector2(339,415), 
                    new Vector2(337,407), new Vector2(336,400), new Vector2(336,395), 
                    new Vector2(336,391), new Vector2(338,386), new Vector2(341,382), 
                    new Vector2(347,378), new Vector2(356,375), new Vector2(364,372), 
                    new Vector2(374,370), new Vector2(389,369), new Vector2(404,369), 
                    new Vector2(418,369), new Vector2(435,369), new Vector2(451,369), 
                    new Vector2(470,371), new Vector2(487,371), new Vector2(501,371), 
                    new Vector2(520,371), new Vector2(540,371), new Vector2(558,368), 
                    new Vector2(581,362), new Vector2(601,356), new Vector2(615,351), 
                    new Vector2(631,344), new Vector2(642,335), new Vector2(653,324), 
                    new Vector2(666,306), new Vector2(671,293), new Vector2(673,280), 
                    new Vector2(674,268), new Vector2(674,258), new Vector2(673,250), 
                    new Vector2(667,237), new Vector2(660,227), new Vector2(651,216), 
                    new Vector2(639,207), new Vector2(628,201), new Vector2(621,198), 
                    new Vector2(610,196), new Vector2(598,195), new Vector2(583,194), 
                    new Vector2(560,190), new Vector2(537,186), new Vector2(514,181),
                    new Vector2(486,175), new Vector2(463,167), new Vector2(437,160), 
                    new Vector2(411,152), new Vector2(388,144), new Vector2(362,137),
                    new Vector2(329,127), new Vector2(296,116), new Vector2(266,107), 
                    new Vector2(243,99), new Vector2(227,92), new Vector2(214,87),
                    new Vector2(199,80), new Vector2(184,73), new Vector2(170,66), 
                    new Vector2(157,61), new Vector2(145,58), new Vector2(130,53),
                    new Vector2(119,51), new Vector2(109,49), new Vector2(96,49), 
                    new Vector2(88,49), new Vector2(79,53), new Vector2(70,60),
                    new Vector2(63,69), new Vector2(56,77), new Vector2(50,85), 
                    new Vector2(45,93), new Vector2(39,102), new Vector2(31,113),
                    new Vector2(25,124), new Vector2(19,135), new Vector2(13,147), 
                    new Vector2(9,161), new Vector2(5,173), new Vector2(1,189),
                    new Vector2(-3,201), new Vector2(-6,214), new Vector2(-10,228), 
                    new Vector2(-11,242), new Vector2(-12,255), new Vector2(-12,271), 
                    new Vector2(-12,286), new Vector2(-8,305), new Vector2(-2,323), 
                    new Vector2(3,337),new Vector2(10,353), new Vector2(25,377), 
                    new Vector2(36,391),new Vector2(49,406), new Vector2(59,417), 
                    new Vector2(71,427),new Vector2(83,436), new Vector2(100,446), 
                    new Vector2(115,453),new Vector2(128,457), new Vector2(144,461),
                    new Vector2(156,463),new Vector2(169,465), new Vector2(184,467), 
                    new Vector2(202,469),new Vector2(223,471), new Vector2(243,471), 
                    new Vector2(259,471),new Vector2(288,474), new Vector2(313,476), 
                    new Vector2(335,476),new Vector2(356,475), new Vector2(382,469),
                    new Vector2(406,464),new Vector2(431,457), new Vector2(450,450),
                    new Vector2(463,446),new Vector2(475,442), new Vector2(490,435), 
                    new Vector2(504,426),new Vector2(522,418), new Vector2(541,407), 
                    new Vector2(557,398),new Vector2(570,392), new Vector2(582,387),
                    new Vector2(595,381),new Vector2(607,376), new Vector2(619,373), 
                    new Vector2(634,371),new Vector2(652,367), new Vector2(665,365),
                    new Vector2(681,361),new Vector2(699,355), new Vector2(711,351),
                    new Vector2(722,347),new Vector2(738,339), new Vector2(755,329),
                    new Vector2(768,314),new Vector2(780,295), new Vector2(787,284),
                    new Vector2(791,273),new Vector2(795,262), new Vector2(798,249),
                    new Vector2(803,235),new Vector2(809,214), new Vector2(816,190), 
                    new Vector2(821,170),new Vector2(822,154), new Vector2(820,139), 
                    new Vector2(810,120),new Vector2(799,107), new Vector2(789,101), 
                    new Vector2(781,94),new Vector2(772,90), new Vector2(761,84), 
                    new Vector2(744,78),new Vector2(732,74), new Vector2(721,71), 
                    new Vector2(707,68),new Vector2(694,67), new Vector2(680,67), 
                    new Vector2(663,69),new Vector2(648,72), new Vector2(632,77), 
                    new Vector2(620,83),new Vector2(610,89), new Vector2(595,97), 
                    new Vector2(581,107),new Vector2(562,120), new Vector2(545,126), 
                    new Vector2(527,132),new Vector2(506,136), new Vector2(480,137), 
                    new Vector2(443,137),new Vector2(416,137), new Vector2(388,137), 
                    new Vector2(361,137),new Vector2(329,136), new Vector2(300,134), 
                    new Vector2(262,133),new Vector2(233,133), new Vector2(212,133), 
                    new Vector2(196,135),new Vector2(181,139), new Vector2(166,144), 
                    new Vector2(150,151),new Vector2(138,156), new Vector2(127,160), 
                    new Vector2(117,164),new Vector2(106,170), new Vector2(99,174), 
                    new Vector2(90,180),new Vector2(83,186), new Vector2(77,193), 
                    new Vector2(74,198),new Vector2(72,206), new Vector2(72,215), 
                    new Vector2(74,230),new Vector2(81,243), new Vector2(88,253), 
                    new Vector2(98,262),new Vector2(108,269), new Vector2(122,276), 
                    new Vector2(133,282),new Vector2(143,288), new Vector2(156,292), 
                    new Vector2(169,296),new Vector2(183,298), new Vector2(199,301), 
                    new Vector2(213,303),new Vector2(228,304), new Vector2(242,304), 
                    new Vector2(258,304),new Vector2(276,303), new Vector2(298,301), 
                    new Vector2(313,299),new Vector2(327,300), new Vector2(345,305), 
                    new Vector2(367,313),new Vector2(392,325), new Vector2(421,338),
                    new Vector2(439,347), new Vector2(455,356), new Vector2(470,364), 
                    new Vector2(482,371), new Vector2(497,379), new Vector2(518,389), 
                    new Vector2(538,400), new Vector2(563,415), new Vector2(587,429), 
                    new Vector2(608,441), new Vector2(624,452), new Vector2(643,464), 
                    new Vector2(656,473), new Vector2(667,480), new Vector2(679,488), 
                    new Vector2(694,497), new Vector2(708,505), new Vector2(724,513), 
                    new Vector2(732,520), new Vector2(738,528), new Vector2(741,539), 
                    new Vector2(741,547), new Vector2(740,554), new Vector2(734,563), 
                    new Vector2(728,570), new Vector2(722,578), new Vector2(716,584), 
                    new Vector2(708,590), new Vector2(696,598), new Vector2(676,611), 
                    new Vector2(652,622), new Vector2(630,632), new Vector2(607,643), 
                    new Vector2(583,650), new Vector2(562,654), new Vector2(527,655), 
                    new Vector2(495,655), new Vector2(460,653), new Vector2(427,647), 
                    new Vector2(403,641),new Vector2(378,635), new Vector2(350,626), 
                    new Vector2(321,616), new Vector2(295,607), new Vector2(275,599), 
                    new Vector2(258,592), new Vector2(236,582), new Vector2(218,573), 
                    new Vector2(207,564), new Vector2(201,558), new Vector2(198,549), 
                    new Vector2(195,539), new Vector2(192,525), new Vector2(192,512), 
                    new Vector2(190,497), new Vector2(189,486), new Vector2(191,475),
                    new Vector2(195,468), new Vector2(202,459), new Vector2(209,452), 
                    new Vector2(220,446), new Vector2(229,440), new Vector2(240,434), 
                    new Vector2(250,429), new Vector2(267,424), new Vector2(280,421),
                    new Vector2(293,420), new Vector2(305,420), new Vector2(316,420), 
                    new Vector2(329,420), new Vector2(349,420), new Vector2(368,420), 
                    new Vector2(386,420), new Vector2(401,420), new Vector2(410,420), 
                    new Vector2(427,420), new Vector2(448,420), new Vector2(468,420), 
                    new Vector2(483,420), new Vector2(495,419), new Vector2(508,418), 
                    new Vector2(522,413), new Vector2(531,409), new Vector2(539,404), 
                    new Vector2(545,400), new Vector2(550,396), new Vector2(554,389), 
                    new Vector2(557,382), new Vector2(559,377), new Vector2(559,371), 
                    new Vector2(559,366), new Vector2(559,361), new Vector2(559,356), 
                    new Vector2(557,347), new Vector2(555,341), new Vector2(550,333), 
                    new Vector2(544,326), new Vector2(535,318), new Vector2(525,312), 
                    new Vector2(517,307), new Vector2(509,303), new Vector2(499,299), 
                    new Vector2(490,297), new Vector2(485,296), new Vector2(474,295), 
                    new Vector2(459,295), new Vector2(450,295), new Vector2(442,295), 
                    new Vector2(433,295), new Vector2(426,295), new Vector2(421,296), 
                    new Vector2(416,300), new Vector2(413,302), new Vector2(410,307), 
                    new Vector2(408,315), new Vector2(407,319), new Vector2(407,323), 
                    new Vector2(408,325), new Vector2(413,327), new Vector2(423,327), 
                    new Vector2(438,327), new Vector2(449,327), new Vector2(457,327), 
                    new Vector2(463,327), new Vector2(469,328), new Vector2(476,328), 
                    new Vector2(482,328), new Vector2(490,329), new Vector2(499,329), 
                    new Vector2(509,329), new Vector2(517,339), new Vector2(525,349), 
                    new Vector2(534,359), new Vector2(544,359), new Vector2(554,359), 
                    new Vector2(554,359), new Vector2(554,358), new Vector2(554,344), 
                    new Vector2(544,336), new Vector2(541,335), new Vector2(537,335), 
                    new Vector2(528,338), new Vector2(518,342), new Vector2(509,345), 
                    new Vector2(498,349), new Vector2(493,350), new Vector2(485,352),
                    new Vector2(479,355), new Vector2(471,358), new Vector2(460,363), 
                    new Vector2(444,370), new Vector2(432,374), new Vector2(422,378),
                    new Vector2(410,382), new Vector2(398,386), new Vector2(383,391), 
                    new Vector2(362,397), new Vector2(345,401), new Vector2(333,402),
                    new Vector2(321,403), new Vector2(310,403), new Vector2(295,403), 
                    new Vector2(283,400), new Vector2(272,396), new Vector2(261,390),
                    new Vector2(248,381), new Vector2(237,369), new Vector2(228,354), 
                    new Vector2(221,340), new Vector2(216,327), new Vector2(213,318), 
                    new Vector2(213,313), new Vector2(213,308), new Vector2(214,300), 
                    new Vector2(217,294), new Vector2(222,285), new Vector2(228,279), 
                    new Vector2(235,273), new Vector2(243,269), new Vector2(250,264), 
                    new Vector2(259,261), new Vector2(268,261), new Vector2(280,261), 
                    new Vector2(291,263), new Vector2(305,267), new Vector2(321,274), 
                    new Vector2(333,281), new Vector2(342,289), new Vector2(349,295), 
                    new Vector2(358,305), new Vector2(369,314), new Vector2(381,324),
                    new Vector2(389,332), new Vector2(395,338), new Vector2(401,346), 
                    new Vector2(407,353), new Vector2(413,359), new Vector2(422,366), 
                    new Vector2(433,374), new Vector2(449,384), new Vector2(463,391),
                    new Vector2(477,398), new Vector2(493,405), new Vector2(506,410), 
                    new Vector2(521,415), new Vector2(539,419), new Vector2(559,425), 
                    new Vector2(575,427), new Vector2(589,429), new Vector2(597,429), 
                    new Vector2(608,429), new Vector2(618,427), new Vector2(629,422), 
                    new Vector2(640,417), new Vector2(652,408), new Vector2(662,395), 
                    new Vector2(668,384), new Vector2(675,377), new Vector2(680,371), 
                    new Vector2(684,364), new Vector2(691,356), new Vector2(696,350),
                    new Vector2(704,343), new Vector2(715,331), new Vector2(728,319), 
                    new Vector2(741,311), new Vector2(749,308), new Vector2(756,308),
                    new Vector2(766,308), new Vector2(777,308), new Vector2(786,310), 
                    new Vector2(798,315), new Vector2(814,323), new Vector2(825,329),
                    new Vector2(834,334), new Vector2(842,337), new Vector2(850,341), 
                    new Vector2(857,345), new Vector2(867,349), new Vector2(877,354),
                    new Vector2(885,356), new Vector2(892,358), new Vector2(900,361), 
                    new Vector2(905,363), new Vector2(914,366), new Vector2(922,368),
                    new Vector2(931,369), new Vector2(942,369), new Vector2(950,369), 
                    new Vector2(955,369), new Vector2(960,365), new Vector2(965,360), 
                    new Vector2(968,351), new Vector2(969,343), new Vector2(970,336), 
                    new Vector2(969,326), new Vector2(966,317), new Vector2(963,309), 
                    new Vector2(957,300), new Vector2(950,292), new Vector2(943,283), 
                    new Vector2(933,274), new Vector2(921,267), new Vector2(907,262), 
                    new Vector2(895,259), new Vector2(885,259), new Vector2(874,258), 
                    new Vector2(860,260), new Vector2(848,261), new Vector2(833,265),
                    new Vector2(816,270), new Vector2(798,276), new Vector2(781,281), 
                    new Vector2(763,289), new Vector2(749,296), new Vector2(736,304), 
                    new Vector2(723,312), new Vector2(711,321), new Vector2(701,329), 
                    new Vector2(690,338), new Vector2(681,343), new Vector2(672,348), 
                    new Vector2(662,353), new Vector2(650,357), new Vector2(633,361), 
                    new Vector2(618,363), new Vector2(601,363), new Vector2(584,363), 
                    new Vector2(564,360), new Vector2(540,352), new Vector2(518,344), 
                    new Vector2(488,332), new Vector2(469,326), new Vector2(449,319), 
                    new Vector2(426,312), new Vector2(398,304), new Vector2(369,295), 
                    new Vector2(338,288), new Vector2(317,285), new Vector2(306,285), 
                    new Vector2(296,285), new Vector2(284,289), new Vector2(267,295), 
                    new Vector2(252,303), new Vector2(235,314), new Vector2(221,322), 
                    new Vector2(205,331), new Vector2(192,339), new Vector2(182,350), 
                    new Vector2(168,363), new Vector2(153,377), new Vector2(143,387), 
                    new Vector2(135,398), new Vector2(127,412), new Vector2(118,426), 
                    new Vector2(111,441), new Vector2(106,460), new Vector2(104,470), 
                    new Vector2(104,481), new Vector2(107,494), new Vector2(110,501), 
                    new Vector2(115,514), new Vector2(124,527), new Vector2(133,538), 
                    new Vector2(143,549), new Vector2(158,560), new Vector2(169,567), 
                    new Vector2(181,574), new Vector2(204,582), new Vector2(225,586), 
                    new Vector2(241,588), new Vector2(252,589), new Vector2(267,589), 
                    new Vector2(273,589), new Vector2(290,589), new Vector2(306,588), 
                    new Vector2(319,588), new Vector2(332,588), new Vector2(350,584), 
                    new Vector2(361,582), new Vector2(370,579), new Vector2(379,573), 
                    new Vector2(391,566), new Vector2(406,558), new Vector2(421,551), 
                    new Vector2(436,546), new Vector2(457,541), new Vector2(480,537), 
                    new Vector2(503,534), new Vector2(531,533), new Vector2(546,533), 
                    new Vector2(560,534), new Vector2(575,537), new Vector2(589,540), 
                    new Vector2(601,544), new Vector2(618,548), new Vector2(626,550), 
                    new Vector2(641,554), new Vector2(652,555), new Vector2(661,555), 
                    new Vector2(669,555), new Vector2(675,555), new Vector2(679,552), 
                    new Vector2(684,547), new Vector2(690,539), new Vector2(693,529), 
                    new Vector2(695,525), new Vector2(696,519), new Vector2(696,513), 
                    new Vector2(696,507), new Vector2(695,500), new Vector2(691,491), 
                    new Vector2(686,483), new Vector2(674,474), new Vector2(663,468), 
                    new Vector2(648,465), new Vector2(632,463), new Vector2(615,463), 
                    new Vector2(599,463), new Vector2(578,463), new Vector2(560,463), 
                    new Vector2(543,463), new Vector2(519,462), new Vector2(490,459), 
                    new Vector2(459,455), new Vector2(422,450), new Vector2(403,446), 
                    new Vector2(382,441), new Vector2(368,438), new Vector2(359,435), 
                    new Vector2(352,432), new Vector2(344,424), new Vector2(339,415), 
                    new Vector2(337,407), new Vector2(336,400), new Vector2(336,395), 
                    new Vector2(336,391), new Vector2(338,386), new Vector2(341,382), 
                    new Vector2(347,378), new Vector2(356,375), new Vector2(364,372), 
                    new Vector2(374,370), new Vector2(389,369), new Vector2(404,369), 
                    new Vector2(418,369), new Vector2(435,369), new Vector2(451,369), 
                    new Vector2(470,371), new Vector2(487,371), new Vector2(501,371), 
                    new Vector2(520,371), new Vector2(540,371), new Vector2(558,368), 
                    new Vector2(581,362), new Vector2(601,356), new Vector2(615,351), 
                    new Vector2(631,344), new Vector2(642,335), new Vector2(653,324), 
                    new Vector2(666,306), new Vector2(671,293), new Vector2(673,280), 
                    new Vector2(674,268), new Vector2(674,258), new Vector2(673,250), 
                    new Vector2(667,237), new Vector2(660,227), new Vector2(651,216), 
                    new Vector2(639,207), new Vector2(628,201), new Vector2(621,198), 
                    new Vector2(610,196), new Vector2(598,195), new Vector2(583,194), 
                    new Vector2(560,190), new Vector2(537,186), new Vector2(514,181),
                    new Vector2(486,175), new Vector2(463,167), new Vector2(437,160), 
                    new Vector2(411,152), new Vector2(388,144), new Vector2(362,137),
                    new Vector2(329,127), new Vector2(296,116), new Vector2(266,107), 
                    new Vector2(243,99), new Vector2(227,92), new Vector2(214,87),
                    new Vector2(199,80), new Vector2(184,73), new Vector2(170,66), 
                    new Vector2(157,61), new Vector2(145,58), new Vector2(130,53),
                    new Vector2(119,51), new Vector2(109,49), new Vector2(96,49), 
                    new Vector2(88,49), new Vector2(79,53), new Vector2(70,60),
                    new Vector2(63,69), new Vector2(56,77), new Vector2(50,85), 
                    new Vector2(45,93), new Vector2(39,102), new Vector2(31,113),
                    new Vector2(25,124), new Vector2(19,135), new Vector2(13,147), 
                    new Vector2(9,161), new Vector2(5,173), new Vector2(1,189),
                    new Vector2(-3,201), new Vector2(-6,214), new Vector2(-10,228), 
                    new Vector2(-11,242), new Vector2(-12,255), new Vector2(-12,271), 
                    new Vector2(-12,286), new Vector2(-8,305), new Vector2(-2,323), 
                    new Vector2(3,337),new Vector2(10,353), new Vector2(25,377), 
                    new Vector2(36,391),new Vector2(49,406), new Vector2(59,417), 
                    new Vector2(71,427),new Vector2(83,436), new Vector2(100,446), 
                    new Vector2(115,453),new Vector2(128,457), new Vector2(144,461),
                    new Vector2(156,463),new Vector2(169,465), new Vector2(184,467), 
                    new Vector2(202,469),new Vector2(223,471), new Vector2(243,471), 
                    new Vector2(259,471),new Vector2(288,474), new Vector2(313,476), 
                    new Vector2(335,476),new Vector2(356,475), new Vector2(382,469),
                    new Vector2(406,464),new Vector2(431,457), new Vector2(450,450),
                    new Vector2(463,446),new Vector2(475,442), new Vector2(490,435), 
                    new Vector2(504,426),new Vector2(522,418), new Vector2(541,407), 
                    new Vector2(557,398),new Vector2(570,392), new Vector2(582,387),
                    new Vector2(595,381),new Vector2(607,376), new Vector2(619,373), 
                    new Vector2(634,371),new Vector2(652,367), new Vector2(665,365),
                    new Vector2(681,361),new Vector2(699,355), new Vector2(711,351),
                    new Vector2(722,347),new Vector2(738,339), new Vector2(755,329),
                    new Vector2(768,314),new Vector2(780,295), new Vector2(787,284),
                    new Vector2(791,273),new Vector2(795,262), new Vector2(798,249),
                    new Vector2(803,235),new Vector2(809,214), new Vector2(816,190), 
                    new Vector2(821,170),new Vector2(822,154), new Vector2(820,139), 
                    new Vector2(810,120),new Vector2(799,107), new Vector2(789,101), 
                    new Vector2(781,94),new Vector2(772,90), new Vector2(761,84), 
                    new Vector2(744,78),new Vector2(732,74), new Vector2(721,71), 
                    new Vector2(707,68),new Vector2(694,67), new Vector2(680,67), 
                    new Vector2(663,69),new Vector2(648,72), new Vector2(632,77), 
                    new Vector2(620,83),new Vector2(610,89), new Vector2(595,97), 
                    new Vector2(581,107),new Vector2(562,120), new Vector2(545,126), 
                    new Vector2(527,132),new Vector2(506,136), new Vector2(480,137), 
                    new Vector2(443,137),new Vector2(416,137), new Vector2(388,137), 
                    new Vector2(361,137),new Vector2(329,136), new Vector2(300,134), 
                    new Vector2(262,133),new Vector2(233,133), new Vector2(212,133), 
                    new Vector2(196,135),new Vector2(181,139), new Vector2(166,144), 
                    new Vector2(150,151),new Vector2(138,156), new Vector2(127,160), 
                    new Vector2(117,164),new Vector2(106,170), new Vector2(99,174), 
                    new Vector2(90,180),new Vector2(83,186), new Vector2(77,193), 
                    new Vector2(74,198),new Vector2(72,206), new Vector2(72,215), 
                    new Vector2(74,230),new Vector2(81,243), new Vector2(88,253), 
                    new Vector2(98,262),new Vector2(108,269), new Vector2(122,276), 
                    new Vector2(133,282),new Vector2(143,288), new Vector2(156,292), 
                    new Vector2(169,296),new Vector2(183,298), new Vector2(199,301), 
                    new Vector2(213,303),new Vector2(228,304), new Vector2(242,304), 
                    new Vector2(258,304),new Vector2(276,303), new Vector2(298,301), 
                    new Vector2(313,299),new Vector2(327,300), new Vector2(345,305), 
                    new Vector2(367,313),new Vector2(392,325), new Vector2(421,338),
                    new Vector2(439,347), new Vector2(455,356), new Vector2(470,364), 
                    new Vector2(482,371), new Vector2(497,379), new Vector2(518,389), 
                    new Vector2(538,400), new Vector2(563,415), new Vector2(587,429), 
                    new Vector2(608,441), new Vector2(624,452), new Vector2(643,464), 
                    new Vector2(656,473), new Vector2(667,480), new Vector2(679,488), 
                    new Vector2(694,497), new Vector2(708,505), new Vector2(724,513), 
                    new Vector2(732,520), new Vector2(738,528), new Vector2(741,539), 
                    new Vector2(741,547), new Vector2(740,554), new Vector2(734,563), 
                    new Vector2(728,570), new Vector2(722,578), new Vector2(716,584), 
                    new Vector2(708,590), new Vector2(696,598), new Vector2(676,611), 
                    new Vector2(652,622), new Vector2(630,632), new Vector2(607,643), 
                    new Vector2(583,650), new Vector2(562,654), new Vector2(527,655), 
                    new Vector2(495,655), new Vector2(460,653), new Vector2(427,647), 
                    new Vector2(403,641),new Vector2(378,635), new Vector2(350,626), 
                    new Vector2(321,616), new Vector2(295,607), new Vector2(275,599), 
                    new Vector2(258,592), new Vector2(236,582), new Vector2(218,573), 
                    new Vector2(207,564), new Vector2(201,558), new Vector2(198,549), 
                    new Vector2(195,539), new Vector2(192,525), new Vector2(192,512), 
                    new Vector2(190,497), new Vector2(189,486), new Vector2(191,475),
                    new Vector2(195,468), new Vector2(202,459), new Vector2(209,452), 
                    new Vector2(220,446), new Vector2(229,440), new Vector2(240,434), 
                    new Vector2(250,429), new Vector2(267,424), new Vector2(280,421),
                    new Vector2(293,420), new Vector2(305,420), new Vector2(316,420), 
                    new Vector2(329,420), new Vector2(349,420), new Vector2(368,420), 
                    new Vector2(386,420), new Vector2(401,420), new Vector2(410,420), 
                    new Vector2(427,420), new Vector2(448,420), new Vector2(468,420), 
                    new Vector2(483,420), new Vector2(495,419), new Vector2(508,418), 
                    new Vector2(522,413), new Vector2(531,409), new Vector2(539,404), 
                    new Vector2(545,400), new Vector2(550,396), new Vector2(554,389), 
                    new Vector2(557,382), new Vector2(559,377), new Vector2(559,371), 
                    new Vector2(559,366), new Vector2(559,361), new Vector2(559,356), 
                    new Vector2(557,347), new Vector2(555,341), new Vector2(550,333), 
                    new Vector2(544,326), new Vector2(535,318), new Vector2(525,312), 
                    new Vector2(517,307), new Vector2(509,303), new Vector2(499,299), 
                    new Vector2(490,297), new Vector2(485,296), new Vector2(474,295), 
                    new Vector2(459,295), new Vector2(450,295), new Vector2(442,295), 
                    new Vector2(433,295), new Vector2(426,295), new Vector2(421,296), 
                    new Vector2(416,300), new Vector2(413,302), new Vector2(410,307), 
                    new Vector2(408,315), new Vector2(407,319), new Vector2(407,323), 
                    new Vector2(408,325), new Vector2(413,327), new Vector2(423,327), 
                    new Vector2(438,327), new Vector2(449,327), new Vector2(457,327), 
                    new Vector2(463,327), new Vector2(469,328), new Vector2(476,328), 
                    new Vector2(482,328), new Vector2(490,329), new Vector2(499,329)
        };
        /// <summary>
        /// Next point to use in dotTunnelAnimatePath. It is only incremented and never reset, so a
        /// second run of the ring animation finds the path already used up.
        /// </summary>
        int dotTunnelAnimateIndex = 0;

        // COLORS
        Color alphaColor = new Color(0, 0, 0, 0);
        /// <summary>
        /// Scene palette. Besides darkMain, whose RGB scrollerColor reuses, none of these colours
        /// is read by the code in this class.
        /// </summary>
        Color bgColor = new Color(164, 166, 196, 255);
        Color darkMain = new Color(64, 65, 77, 255);
        Color mediumMain = new Color(228, 230, 252, 255);
        Color lightMain = new Color(236, 236, 252, 255);
        Color whiteMain = new Color(252, 254, 252, 255);

        // Animating
        public bool isShowingBackground = false;
        /// <summary>
        /// Decides whether Draw paints the logo. The fade-in setter sets it, and Update clears it
        /// inside the fade-out branch.
        /// </summary>
        public bool isShowingLogo = false;
        /// <summary>
        /// Has no initializer, so it starts false. Update turns it on when the bars stop by
        /// themselves.
        /// </summary>
        public bool isShowingScroller;        
        /// <summary>
        /// Controls both drawing the tunnel and its timed updates, including the slide in and out.
        /// The move-in setter writes it, and the move-out end clears it.
        /// </summary>
        public bool isShowingDotTunnel = false;
        /// <summary>
        /// Private; it changes only through the isAnimatingMetaballs setter.
        /// </summary>
        bool isShowingMetaballs = false;

        /// <summary>
        /// Backing field. Update clears it directly when it sees that the bars have stopped,
        /// without going through the setter.
        /// </summary>
        bool isanimatingBars = false;
        /// <summary>
        /// The setter starts or stops the bars by passing the value to mBars.IsMoving. Setting
        /// false clears both flags, so Update's end-of-bars branch never runs, and the background
        /// and scroller are not turned on. The getter can still read true for one call after the
        /// bars halt, until Update notices.
        /// </summary>
        public bool isAnimatingBars
        {
            set
            {
                isanimatingBars = value;
                mBars.IsMoving = value;
            }
            get
            {
                return isanimatingBars;
            }
        }

        /// <summary>
        /// Backing field for the logo fade-in. Update clears it once the tint reaches full.
        /// </summary>
        bool isanimatingLogoFadeIn = false;
        /// <summary>
        /// The setter also copies the value into isShowingLogo: starting the fade makes the logo
        /// drawn at its current tint, and setting false hides it. When Update ends the fade it
        /// clears only this field, so the logo stays shown at full tint.
        /// </summary>
        public bool isAnimatingLogoFadeIn
        {
            set
            {
                isanimatingLogoFadeIn = value;
                isShowingLogo = value;
            }
            get
            {
                return isanimatingLogoFadeIn;
            }
        }

        bool isanimatingLogoFadeOut = false;
        /// <summary>
        /// Unlike the fade-in setter, this one leaves isShowingLogo alone. Fading out only shows on
        /// screen if the logo is already being drawn.
        /// </summary>
        public bool isAnimatingLogoFadeOut
        {
            set
            {
                isanimatingLogoFadeOut = value;
            }
            get
            {
                return isanimatingLogoFadeOut;
            }
        }

        /// <summary>
        /// True from the start, so bitByte is updated on every Update call, unthrottled, whether or
        /// not the logo is visible.
        /// </summary>
        public bool isUpdateLogo = true;

        /// <summary>
        /// Write-only. It shows or hides the metaballs and sets the MetaBall's FrameFadeIn to the
        /// same value. Their updates then follow the metaBallSpeed countdown.
        /// </summary>
        public bool isAnimatingMetaballs
        {
            set
            {

                isShowingMetaballs = value;
                metaballs.FrameFadeIn = value;
            }
        }
        /// <summary>
        /// While true, Update adds one ring per new-ring tick until the path runs out, then clears
        /// this field.
        /// </summary>
        bool isanimatingDotTunnel = false;
        /// <summary>
        /// Starting the ring animation does not make the tunnel visible. Rings are added whether
        /// isShowingDotTunnel is true or not, so visibility is controlled separately through the
        /// move-in.
        /// </summary>
        public bool isAnimatingDotTunnel
        {
            set
            {
                isanimatingDotTunnel = value;
            }
            get
            {
                return isanimatingDotTunnel;
            }
        }

        /// <summary>
        /// Backing field for the slide-in. Update clears it once the offset has reached zero.
        /// </summary>
        bool isanimatingDotTunnelMoveIn = false;
        /// <summary>
        /// Every assignment, true or false, puts the offset back at -1080 (one tunnel width to the
        /// left) and sets isShowingDotTunnel to the value. Assigning false therefore hides the
        /// tunnel and parks it off to the side.
        /// </summary>
        public bool isAnimatingDotTunnelMoveIn
        {
            set
            {
                isanimatingDotTunnelMoveIn = value;
                dotTunnel.dotPosOffset = new Vector2(-1080, 0);
                isShowingDotTunnel = value;
            }
            get
            {
                return isanimatingDotTunnelMoveIn;
            }
        }

        bool isanimatingDotTunnelMoveOut = false;
        /// <summary>
        /// Only raises the flag. Update steps the slide-out only while isShowingDotTunnel is true,
        /// and only when no slide-in is running, because the slide-in branch is checked first.
        /// </summary>
        public bool isAnimatingDotTunnelMoveOut
        {
            set
            {
                isanimatingDotTunnelMoveOut = value;
            }
            get
            {
                return isanimatingDotTunnelMoveOut;
            }
        }

        /// <summary>
        /// Loads two assets by content path and builds every child effect. The order matters: the
        /// background texture must exist before MovingBars receives it, and the font before the
        /// scroller is built. ContentManager.Load throws if an asset cannot be found.
        /// </summary>
        public Scene2(ContentManager content, GraphicsDevice graphics, SpriteBatch spriteBatch)
        {
            background = content.Load<Texture2D>("Textures\\background2");
            scrollerFont = content.Load<SpriteFont>("Fonts\\STALKER2_B_48pt");

            // The bars are built over the same texture that Draw later shows as the background.
            mBars = new MovingBars(graphics, background);
            // BitByte receives the content manager, device and sprite batch, and builds its own
            // resources.
            bitByte = new BitByte(content, graphics, spriteBatch);
            // The logo sits at the top-left corner.
            bitBytePos = new Vector2(0, 0);

            // The text is assembled first because the scroller receives it when it is constructed.
            scrollerText.Append("Shout out to: ");
            scrollerText.Append("SOLSKOGEN '11 for showing this filthy trash, and to the few people watching this dirt i would like to say...");
            scrollerText.Append("\" IM SORRY \"...");
            scrollerText.Append("A little shout out to: ");
            scrollerText.Append("The Backyard Gang... MUM n DAD for not using a condom, my brother and sister for kicking my ass daily for over 15 years,");
            scrollerText.Append("my pets for biting me and my computer for not breaking down lately (PEBCAK)");
            scrollerText.Append("..........AAAAAMMMMMMMMIIIIIIIGGGGGGGGAAAAAAAAAAAAAA.......");

            // Passed by reference, so the scroller gets the field itself, not a copy of its
            // current value. Init is given the viewport only here, so a later change of viewport
            // is not passed on by this class.
            scroller = new SinusTextScroller(scrollerFont, scrollerColor, ref scrollerText);
            scroller.Init(graphics.Viewport);

            // The metaball effect gets the content manager, device and sprite batch at
            // construction; it is only updated and drawn once its flag is set.
            metaballs = new MetaBall(content, graphics, spriteBatch);

            // X 50, Y 50, width 1080, height 550.
            dotTunnelPos = new Rectangle(50, 50, 1080, 550);
            dotTunnel = new DotTunnel(graphics, dotTunnelPos);
        }

        /// <summary>
        /// Call once per frame, before Draw. The order of work is: count down all timers, run the
        /// logo fades, the bars, the logo update, the scroller step and rotation, the metaballs,
        /// the tunnel slide, then new rings. A flag an earlier step clears is therefore already
        /// seen by the steps after it in the same call.
        /// </summary>
        public void Update(GameTime gameTime, GraphicsDevice graphics, SpriteBatch spriteBatch)
        {
            // TimeSpan.Milliseconds is only the millisecond part of the elapsed time, so it
            // matches the frame length only for frames shorter than a second. All five countdowns
            // drop on every call, even for effects not running. An idle countdown goes negative,
            // so an effect fires on the first call after it is enabled, then keeps its normal
            // interval.
            dotTunnelSpeedTicks -= gameTime.ElapsedGameTime.Milliseconds;
            scrollerSpeedTicks -= gameTime.ElapsedGameTime.Milliseconds;
            metaBallSpeedTicks -= gameTime.ElapsedGameTime.Milliseconds;
            dotTunnelNewRingTick -= gameTime.ElapsedGameTime.Milliseconds;
            scrollerRotateChangeTicks -= gameTime.ElapsedGameTime.Milliseconds;

            {
                // Adds 1 per Update call, not per millisecond, so the fade speed follows the frame
                // rate: 255 calls from 0 to full, about 4.25 seconds at 60 calls a second. The
                // chained assignment raises A, then writes that value into B, G and R, keeping all
                // four channels equal.
                if (isanimatingLogoFadeIn)
                {
                    bitByteDrawColor.R = bitByteDrawColor.G = bitByteDrawColor.B = bitByteDrawColor.A += 1;
                    // Reached after exactly 255 calls from zero. The flag clears, but the logo
                    // stays visible at full tint.
                    if (bitByteDrawColor.R >= 255)
                    {
                        isanimatingLogoFadeIn = false;
                    }

                }
                // Lowers all four channels by 1 per Update call, using the same chained assignment
                // as the fade-in.
                if (isanimatingLogoFadeOut)
                {
                    bitByteDrawColor.R = bitByteDrawColor.G = bitByteDrawColor.B = bitByteDrawColor.A -= 1;
                    if (bitByteDrawColor.R >= 255)
                    {
                        isanimatingLogoFadeOut = false;
                        isShowingLogo = false;
                    }

                }
            }
            // IsMoving is checked before mBars.Update is called, so the end of the bars is noticed
            // on the call after they halt, and that call still runs mBars.Update once more. From
            // then on Draw shows the background and scroller instead of the bars.
            if (isanimatingBars)
            {
                if (!mBars.IsMoving)
                {
                    isanimatingBars = false;
                    isShowingBackground = true;
                    isShowingScroller = true;

                }
                mBars.Update(gameTime);
            }
            // Passed the game time, so BitByte can pace its own animation; nothing here throttles
            // it.
            if (isUpdateLogo)
            {
                bitByte.Update(gameTime);
            }
            // The countdown is reset to the full interval, not topped up, so time past zero is
            // lost. With 16 ms frames: 25, then 9, then -7 fires and resets to 25. The scroller
            // then steps every second frame, about every 32 ms rather than every 25.
            if (isShowingScroller && scrollerSpeedTicks <= 0)
            {
                scroller.Update();
                scrollerSpeedTicks = scrollerSpeed;
            }
            // Once per second while the scroller is shown. After ten seconds rotateHeight has
            // risen by 0.04 and rotOrigin.X by 3.6. Neither value is capped or reset in this
            // class.
            if (isShowingScroller && scrollerRotateChangeTicks <= 0)
            {
                scroller.rotateHeight += 0.004f;
                scroller.rotOrigin.X += 0.36f;
                scrollerRotateChangeTicks = scrollerRotateChange;
            }
            // The MetaBall update also receives the device and sprite batch. With 16 ms frames the
            // 35 ms countdown goes 19, 3, -13 and fires every third frame.
            if (isShowingMetaballs && metaBallSpeedTicks <= 0)
            {
                metaballs.Update(graphics, spriteBatch, gameTime);
                metaBallSpeedTicks = metaBallSpeed;
            }

            // Runs only while the tunnel is visible and its countdown has expired. With 16 ms
            // frames the 30 ms countdown goes 14, then -2, so it fires every second frame. The
            // slide and dotTunnel.Update below advance only on these ticks.
            if (isShowingDotTunnel && dotTunnelSpeedTicks <= 0)
            {
                // From -1080, each tick adds 20 while X is at most 0. After 54 ticks X is exactly
                // 0, which still passes, so one more step takes it to 20. The tick after that
                // snaps it back and ends the slide: 56 ticks in all, about 1.8 seconds at one tick
                // every 32 ms.
                if (isanimatingDotTunnelMoveIn)
                {
                        if (dotTunnel.dotPosOffset.X <= 0)
                        {
                            dotTunnel.dotPosOffset += dotTunnelMoveVeloc;
                        }
                        else
                        {
                            // The last step overshoots to +20, so the offset is set to exactly
                            // zero to land the tunnel in its rectangle.
                            dotTunnel.dotPosOffset = new Vector2(0,0);
                            isanimatingDotTunnelMoveIn = false;

                        }
                }
                else if (isanimatingDotTunnelMoveOut)
                {
                    // The mirror of the slide-in. From 0, 54 ticks reach exactly -1080, which
                    // still passes, so X goes on to -1100. The next tick snaps it to -1080 and
                    // ends the slide.
                    if (dotTunnel.dotPosOffset.X >= -1080)
                    {
                        dotTunnel.dotPosOffset -= dotTunnelMoveVeloc;
                    }
                    else
                    {
                        // Clearing isShowingDotTunnel here also stops the tunnel's timed updates
                        // and its drawing until the slide-in setter shows it again.
                        dotTunnel.dotPosOffset = new Vector2(-1080, 0);
                        isanimatingDotTunnelMoveOut = false;
                        isShowingDotTunnel = false;
                    }
                
                }
                // Runs on every tunnel tick, whether the tunnel is sliding or standing still.
                dotTunnel.Update();
                dotTunnelSpeedTicks = dotTunnelSpeed;
            }
            // Controlled only by its own flag and countdown, not by isShowingDotTunnel, so rings
            // can build up while the tunnel is hidden.
            if (isanimatingDotTunnel && dotTunnelNewRingTick <= 0)
            {
                
                // Post-increment places a ring at the current point, then moves the index on.
                // After the last point, one more tick finds the index equal to Length and clears
                // the flag, so the animation ends one interval after its final ring.
                if(dotTunnelAnimateIndex < dotTunnelAnimatePath.Length)
                    dotTunnel.addRing(graphics, dotTunnelAnimatePath[dotTunnelAnimateIndex++], dotTunnelStartColor, 1.8f, 1.0f, 0.0f);
                else
                {
                    isanimatingDotTunnel = false;
                }
                // Reset on both branches, including the tick that ends the animation.
                dotTunnelNewRingTick = dotTunnelNewRingSpeed;
            }

            
        }
        /// <summary>
        /// Three Immediate batches, each sent in call order, so later draws land on top. First
        /// comes the alpha-blended layer with the background, bars, logo and tunnel. Then the
        /// scroller is drawn additively over it. Last, the metaballs are alpha-blended above
        /// everything.
        /// </summary>
        public void Draw(GraphicsDevice graphics, SpriteBatch spriteBatch)
        {

            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            // A white tint draws the texture unchanged. It is shown only after the bars have
            // stopped on their own.
            if(isShowingBackground)
                spriteBatch.Draw(background, backgroundPos, Color.White);
            // Bars are drawn only while they animate, so when they stop the background takes their
            // place on the next frame.
            if(isanimatingBars)
                mBars.Draw(spriteBatch);
            // In this framework BlendState.AlphaBlend expects premultiplied colour, so a tint with
            // all four channels equal is a consistent premultiplied value. It runs smoothly from
            // invisible at 0 to the plain texture at 255.
            if(isShowingLogo)
                spriteBatch.Draw(bitByte.getMovingFlagTex, bitBytePos, bitByteDrawColor);
            // Drawn after the logo in the same batch, so the tunnel covers the logo where they
            // overlap.
            if(isShowingDotTunnel)
                dotTunnel.Draw(spriteBatch);
            spriteBatch.End();

            // BlendState.Additive scales the source by its alpha and adds it to what is already
            // drawn. The scroller can only brighten the layer below, never darken it.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.Additive);
            if(isShowingScroller)
                scroller.Draw(spriteBatch);
            spriteBatch.End();

            // A separate alpha-blended batch, so the metaballs cover both the first layer and the
            // additive scroller.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend);
            if (isShowingMetaballs)
                metaballs.Draw(spriteBatch);
            spriteBatch.End();
        }
    }
}
