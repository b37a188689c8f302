/*
 * Holds game-wide constants as public static fields that other scripts read: robot and fist ids,
 * per-robot offset tables, glove multipliers and prices, height thresholds, fall speeds, UNLOCK_
 * thresholds, scrap levels and MUSIC_ values. Every field is NonSerialized and static, so Unity
 * never stores them per instance. The class has no behaviour beyond an empty Main.
 */
using System;

using UnityScript.Lang;

[Serializable]
public class Ref : UnityEngine.MonoBehaviour
{
	
	 /// <summary>
	 /// ROBO ids run 1 to 3 and index rows 1 to 3 of the offset tables below, whose row 0 is a zero
	 /// pair.
	 /// </summary>
	 [NonSerialized()]
	 public static int ROBO1 = 1;
	
	 [NonSerialized()]
	 public static int ROBO2 = 2;
	
	 [NonSerialized()]
	 public static int ROBO3 = 3;
	
	 /// <summary>
	 /// Fist ids run 1 to 9 with FISTBASE as 0, so they index the ten-entry GLOVEMULTS and
	 /// GLOVEPRICES directly; FIST10 = 9 selects multiplier 2 and price 20000.
	 /// </summary>
	 [NonSerialized()]
	 public static int FISTDIY = 1;
	
	 [NonSerialized()]
	 public static int FISTBEAR = 2;
	
	 [NonSerialized()]
	 public static int FISTASTRO = 3;
	
	 [NonSerialized()]
	 public static int FISTZOMBIE = 4;
	
	 [NonSerialized()]
	 public static int FIST6 = 5;
	
	 [NonSerialized()]
	 public static int FIST7 = 6;
	
	 [NonSerialized()]
	 public static int FIST8 = 7;
	
	 [NonSerialized()]
	 public static int FIST9 = 8;
	
	 [NonSerialized()]
	 public static int FIST10 = 9;
	
	 [NonSerialized()]
	 public static int FISTBASE = 0;
	
	 /// <summary>
	 /// Each row is a two-int pair indexed by a ROBO id.
	 /// </summary>
	 [NonSerialized()]
	 public static int[][] ROBOOFFSET = new int[][]{new int[]{0,0},new int[]{-21,-18},new int[]{7,-43},new int[]{25,-1}};
	
	 /// <summary>
	 /// Holds the same values as ROBOOFFSET but is a separate array, so editing one leaves the
	 /// other unchanged.
	 /// </summary>
	 [NonSerialized()]
	 public static int[][] SPECIALOFFSET = new int[][]{new int[]{0,0},new int[]{-21,-18},new int[]{7,-43},new int[]{25,-1}};
	
	 [NonSerialized()]
	 public static int[][] GLOWOFFSET = new int[][]{new int[]{0,0},new int[]{97,80},new int[]{73,106},new int[]{47,64}};
	
	 [NonSerialized()]
	 public static int[] GLOVEMULTS = new int[]{0,1,1,1,1,1,1,1,1,2};
	
	 /// <summary>
	 /// Six ascending thresholds starting at 0.
	 /// </summary>
	 [NonSerialized()]
	 public static int[] HEIGHTLEVELS = new int[]{0,5000,10000,30000,45000,60000};
	
	 [NonSerialized()]
	 public static int SIDEL = 1;
	
	 [NonSerialized()]
	 public static int SIDER = 2;
	
	 /// <summary>
	 /// Has no initializer, so it reads 0 until other code assigns it.
	 /// </summary>
	 [NonSerialized()]
	 public static float MATRIXNORM;
	
	 [NonSerialized()]
	 public static float FELIXNORM = 700;
	
	 [NonSerialized()]
	 public static float FALLMINSPEED = 180000;
	
	 [NonSerialized()]
	 public static float FALLMAXSPEED = 300000;
	
	 [NonSerialized()]
	 public static int POSITIONL = 1;
	
	 [NonSerialized()]
	 public static int POSITIONM = 2;
	
	 [NonSerialized()]
	 public static int POSITIONR = 3;
	
	 [NonSerialized()]
	 public static int DELAYED_STAT = 1;
	
	 [NonSerialized()]
	 public static int DELAYED_RAND = 2;
	
	 [NonSerialized()]
	 public static int CON_WRONG = 1;
	
	 [NonSerialized()]
	 public static int CON_RIGHT = 2;
	
	 [NonSerialized()]
	 public static int CON_RIGHT_LAST = 3;
	
	 [NonSerialized()]
	 public static int FRENZY_NUM = 3;
	
	 [NonSerialized()]
	 public static float HEIGHT_F = 30;
	
	 /// <summary>
	 /// The UNLOCK_ values are 18 distinct integers between 1 and 20; 8 and 14 are not used.
	 /// </summary>
	 [NonSerialized()]
	 public static int UNLOCK_COMBOS = 1;
	
	 [NonSerialized()]
	 public static int UNLOCK_FRENZY = 3;
	
	 [NonSerialized()]
	 public static int UNLOCK_SPECIAL1 = 9;
	
	 [NonSerialized()]
	 public static int UNLOCK_SPECIAL2 = 12;
	
	 [NonSerialized()]
	 public static int UNLOCK_SPECIAL3 = 16;
	
	 [NonSerialized()]
	 public static int UNLOCK_PIC1 = 5;
	
	 [NonSerialized()]
	 public static int UNLOCK_PIC2 = 10;
	
	 [NonSerialized()]
	 public static int UNLOCK_PIC3 = 18;
	
	 [NonSerialized()]
	 public static int UNLOCK_PIC4 = 19;
	
	 [NonSerialized()]
	 public static int UNLOCK_F2 = 2;
	
	 [NonSerialized()]
	 public static int UNLOCK_F3 = 4;
	
	 [NonSerialized()]
	 public static int UNLOCK_F4 = 6;
	
	 [NonSerialized()]
	 public static int UNLOCK_F5 = 7;
	
	 [NonSerialized()]
	 public static int UNLOCK_F6 = 11;
	
	 [NonSerialized()]
	 public static int UNLOCK_F7 = 13;
	
	 [NonSerialized()]
	 public static int UNLOCK_F8 = 15;
	
	 [NonSerialized()]
	 public static int UNLOCK_F9 = 17;
	
	 [NonSerialized()]
	 public static int UNLOCK_F10 = 20;
	
	 /// <summary>
	 /// Twenty entries, not ascending: index 4 holds 2000 and index 5 drops to 1800.
	 /// </summary>
	 [NonSerialized()]
	 public static int[] SCRAPLEVELS = new int[]{250,600,800,1000,2000,1800,1600,1400,1600,4000,4000,4000,6000,5000,4000,4000,8000,7000,6000,6000};
	
	 /// <summary>
	 /// Index 0 costs 0, matching FISTBASE.
	 /// </summary>
	 [NonSerialized()]
	 public static int[] GLOVEPRICES = new int[]{0,2000,4000,6000,8000,10000,10000,10000,10000,20000};
	
	 [NonSerialized()]
	 public static float MUSIC_LOAD = 0.4f;
	
	 [NonSerialized()]
	 public static float MUSIC_MAIN = 0.6f;
	
	 [NonSerialized()]
	 public static float MUSIC_MENU = 0.6f;
	
	 [NonSerialized()]
	 public static float ACHIEVE_MULT = 0.5f;
	
	 public virtual void Main()
	{
	} /* Main */
} /* Ref */
