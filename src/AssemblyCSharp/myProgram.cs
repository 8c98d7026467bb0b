/*
 * Simulates one 8-ball table as shared static state. The Init overloads rack sixteen balls and
 * build thirty table cushions, six pocket enclosures and several fixed position tables. PlayShot
 * turns a cue direction, power and tip offset into the cue ball's starting v and w. Each
 * proceed_dt call moves every ball and, inside proceed_dt_euler, rewinds to the earliest ball or
 * cushion contact within the step, resolves it and recurses on the time left; balls already in a
 * pocket are stepped the same way against that pocket's walls. Friction then updates v and w,
 * off-table balls are respotted, finished pocketed balls are parked in a row, and overlaps are
 * pushed apart once nothing moves. Flags, counters and index arrays record first contacts, cushion
 * hits, pocketed and off-table balls until resetballinformation clears them, and sounds are queued
 * on MainListAudio with a volume taken from impact speed.
 */
using System;

namespace AssemblyCSharp {
	class myProgram {
		/// <summary>
		/// Returned as the contact time when a contact quadratic has no real root; 1e5 always lies
		/// outside the (-dt, 0) window that the steppers accept, so that cushion or pair is passed
		/// over for the step.
		/// </summary>
		private const double SQRTM1 = 1e5;
		private const double SQR2 = 1.4142135623;
		private const double HOLE1_TAN = 1.0;
		private const double HOLE2_TAN = 0.36397;
		private const int RAND_MAX = 65000;

		private const double options_table_size = 2.1336;
		
		/// <summary>
		/// TABLE_W is half of TABLE_L: create_6hole_walls puts the long cushions at x = ±TABLE_L/4
		/// (±0.5334) and the short ones at y = ±TABLE_W (±1.0668), so the cloth between cushion
		/// lines is 1.0668 by 2.1336.
		/// </summary>
		private const double TABLE_W = 2.1336 / 2;
		private const double TABLE_L = 2.1336;
		private const double TABLE_H = 0.84;
		
		private const double BALL_M = 0.204;
		private const double BALL_D = 0.06858;
		
		private const double HOLE1_R = 0.055;
		private const double HOLE2_R = 0.0575;
		
		private const double QUEUE_L = 1.4;
		private const double QUEUE_D1 = 0.035;
		private const double QUEUE_D2 = 0.010;
		
		private const double BANDE_D = 0.035;
		private const double BANDE_D2RATIO = 0.5;
		private const double BANDE_D2 = 0.0245;
		private const double HOLE1_W = 0.11;
		private const double HOLE2_W = 0.1404779;
		private const double HOLE1_WH = HOLE1_R;
		private const double HOLE2_WH = HOLE2_W / 2;
		
		private const double FRAME_D = 0.165;
		private const double FRAME_H = 0.09;
		private const double FRAME_H2 = 0.16;
		private const double FRAME_DH = 0.01;
		private const double FRAME_PHASE = 0.01;
		private const double FRAME_DW = 0.017;
		private const double WOOD_D = 0.13;
		
		private const double HOLE1_XYOFFS = 0.0282842712489238;
		private const double HOLE2_XYOFFS = 0.0625;
		private const double HOLE1_AIMOFFS = 0.02;
		private const double HOLE2_AIMOFFS = HOLE1_AIMOFFS;
		private const double HOLE1_PHASE = 0.005;
		private const double HOLE2_PHASE = HOLE1_PHASE;
		/// <summary>
		/// Kinds of event the two Euler steppers can select for a step; COLLTYPE_NONE means nothing
		/// was found and the step stands as moved.
		/// </summary>
		private const int COLLTYPE_WALL = 1;
		private const int COLLTYPE_BALL = 2;
		private const int COLLTYPE_OUTWALL = 3;
		private const int COLLTYPE_NONE = 0;
		private const double SLIDE_THRESH_SPEED = 1.0e-2;
		/// <summary>
		/// GRAVITY·MU_SLIDE gives the 1.962 m/s² slowdown of a sliding contact in proceed_dt,
		/// MU_ROLL sets the rolling-resistance arm, SPOT_R the lever for z-spin decay, and
		/// OMEGA_MIN the |w| under which a ball with |v| below 0.01 is stopped outright.
		/// </summary>
		private const double GRAVITY = 9.81;
		private const double MU_ROLL = 0.04;
		private const double MU_SLIDE = 0.2;
		private const double SPOT_R = 0.012;
		private const double OMEGA_MIN = 0.8333333333333334;
		/// <summary>
		/// Written by firstshot on every shot: dir is the cue direction, nx and ny two unit axes
		/// across it, and hitpoint the tip offset built from them.
		/// </summary>
		private static myVec dir, nx, ny, hitpoint, v, w;
		/// <summary>
		/// The single table state; kiemtrabonglongnhau, ktln and kiemtravitri read myProgram.balls
		/// directly, whatever is passed to them, and both Init overloads replace these objects with
		/// new ones.
		/// </summary>
		public static BallsType balls = null;
		public static BordersType walls = null;
		/// <summary>
		/// firstshot multiplies this by the shot power, so power 1 along a unit direction starts
		/// the cue ball at 7 m/s.
		/// </summary>
		private static readonly double CUEBALL_MAXSPEED = 7; // m/s
		
		private static double dirx, diry, dirz, rx, ry, rz, hitx, hity, qlength;
		
		/// <summary>
		/// Never changed in this class, so firstshot always zeroes the cue ball's vertical v.
		/// </summary>
		private static int options_jump_shots = 0;

		private static double queue_point_x = 0.0;
		private static double queue_point_y = 0.0;
		private static double queue_strength = 0.7;

		private static bool first = true, resetr = false, resethit = false, resetqlength = false;
		private static int done = 1;

		/// <summary>
		/// Set from walls.border[0] at the end of create_6hole_walls; both cushion responses read
		/// only these copies, so the per-border mu and loss fields act only through border 0, and
		/// Init must run before any collision is resolved.
		/// </summary>
		private static double CUSHION_LOSS_O0 = 0;
		private static double CUSHION_MAX_LOSS = 0;
		private static double CUSHION_LOSS_WSPEED = 0;
		private static double MU_BANDE = 0;

		/// <summary>
		/// Per-shot outcome flags: ball0firsttouch marks that a ball-ball contact has happened,
		/// ballfirstcontactinwall a cushion contact after it, bongcaidavabang a cushion hit by ball
		/// 0, and newballinhole, ball0inhole and newballouttable report pocketed or off-table
		/// balls. resetballinformation clears all of them.
		/// </summary>
		public static bool ball0firsttouch = false, ballfirstcontactinwall = false, newballinhole = false, ball0inhole = false, newballouttable = false, chaydunglen, bongcaidavabang;

		/// <summary>
		/// Index 0 is never filled; entries 1 to 6 are the enclosures of pockets 1 to 6, matching
		/// the in_hole value ball_in_hole returns (hole index plus one), which
		/// proceed_dt_euler_inhole uses to pick the enclosure.
		/// </summary>
		public static BordersType[] outwalls = new BordersType[7];

		/// <summary>
		/// Per-shot event lists filled from slot 0, with -1 in unused slots: bih holds pocketed
		/// ball numbers and bah the in_hole value for the same slot, biw balls that struck a table
		/// cushion, bot balls that left the table. numberballinhole, numberballinwall and
		/// numberballouttable give how many slots are used.
		/// </summary>
		public static int[] bah = new int[16];
		public static int[] bih = new int[16];
		public static int[] biw = new int[16];
		public static int[] bot = new int[16];
		public static int[] numballquaydau = new int[16];
		/// <summary>
		/// ballindownmiddlehole counts balls finished nearest hole[0] and ballinupmiddlehole
		/// nearest hole[1]; ball14inmiddlehole and ball15inmiddlehole count balls 14 and 15
		/// finished in either of those two holes.
		/// </summary>
		public static int numberballinhole = 0, numberballinwall = 0, numberballouttable = 0, ballinupmiddlehole = 0, ballindownmiddlehole = 0, ball14inmiddlehole =0, ball15inmiddlehole = 0;
		
		
		// creat mywaccel

		static myVec[] mywaccel = new myVec[16];
		/// <summary>
		/// Number of b1 in the first ball_ball_interaction of a shot, that is the ball the moving
		/// ball ran into; -1 after resetballinformation until a contact happens.
		/// </summary>
		public static int ballfirsttouch;


		/// <summary>
		/// Per-pocket nudges indexed by in_hole, added to v and w of a ball inside that pocket on
		/// each step after its first enclosure hit. Each vector's x and y signs are the opposite of
		/// its pocket's, so it points back toward the table centre.
		/// </summary>
		public static myVec[] luckeo = new myVec[7];
		public static myVec vectestra = null;

				

		/// <summary>
		/// Twenty-one spots on a grid of half-spacing 0.03477 around (0, -TABLE_L/4), filled by
		/// create_penalty_cueball_pos.
		/// </summary>
		public static myVec[] cueballpenaltypos = new myVec[21];
		
		/// <summary>
		/// Twenty-seven spots on the same half-spacing grid around the table centre, filled by
		/// create_penalty_ball_pos.
		/// </summary>
		public static myVec[] ballpenaltypos = new myVec[27];
		
		/// <summary>
		/// Parking slots for balls that have left play, filled by create_ball_roll_pos and read by
		/// setposinroll.
		/// </summary>
		public static myVec[] ballroll = new myVec[84];

		/// <summary>
		/// Clears every per-shot flag, counter and event list before a new shot. It also writes
		/// into balls.ball, so an Init overload must have run first; each ball gets in_fov 0,
		/// bivabang -1 and its two per-ball flags reset.
		/// </summary>
		public static void resetballinformation() {
			ball0firsttouch=false;
			ballfirsttouch=-1;
			bongcaidavabang=false;
			ballfirstcontactinwall = false;
			newballinhole = false;
			newballouttable = false;
			ball0inhole = false;
			numberballinhole=0;
				numberballinwall=0;
				numberballouttable=0;
				ballinupmiddlehole=0;
				ballindownmiddlehole=0;
				ball14inmiddlehole=0;
				ball15inmiddlehole=0;
				for(int sd=0;sd<16;sd++)
				{
					numballquaydau[sd] = 0;
					bih[sd]=-1;
					bah[sd]=-1;
					biw[sd]=-1;
					bot[sd]=-1;
					balls.ball[sd].in_fov = 0;
					balls.ball[sd].bongcaidavabang=false;
					balls.ball[sd].bivabang=-1;
						balls.ball[sd].bongbibongcaichamdautien=true;
			}
				   
		}
		/// <summary>
		/// Fills luckeo[1..6]; entry 0 stays null, which is never read because in_hole is 0 only
		/// for balls outside pockets.
		/// </summary>
		public static void createluckeo() {
			luckeo[1] = new myVec(-0.05, 0, 0);
			luckeo[2] = new myVec(0.05, 0, 0);
			luckeo[3] = new myVec(-0.05, -0.05, 0);
			luckeo[4] = new myVec(0.05, -0.05, 0);
			luckeo[5] = new myVec(0.05, 0.05, 0);
			luckeo[6] = new myVec(-0.05, 0.05, 0);
		}
		
		
		/// <summary>
		/// Gives every ball the same fixed b vectors that the seven-argument rack uses, replacing
		/// the random ones drawn by the parameterless rack; b[2] is the cross product of b[0] and
		/// b[1].
		/// </summary>
		public static void resetb() {
			for (int i = 0; i < 16; i++) {
				balls.ball[i].b[0] = vmath.vec_unit(vmath.vec_xyz(200, 200, 200));
				myVec a = vmath.vec_xyz(10, 10, 10);
				balls.ball[i].b[1] = vmath.vec_unit(vmath.vec_diff(a, vmath.vec_proj(a, balls.ball[i].b[0])));
				balls.ball[i].b[2] = vmath.vec_cross(balls.ball[i].b[0], balls.ball[i].b[1]);
			}
		}

		/// <summary>
		/// Builds a randomised game: per-ball rolling-acceleration memory is zeroed, fresh ball and
		/// border sets are made, then the rack, cushions, pockets and nudges. create_6hole_walls
		/// also copies the cushion coefficients, so it must run before any stepping. This overload
		/// also calls create_ball_roll_pos, so ballroll is filled after it.
		/// </summary>
		public static void Init() {
			for (int i = 0; i < 16; i++) {
				mywaccel[i] = new myVec(0,0,0);
			}

			balls = new BallsType();
			walls = new BordersType();

			create_penalty_cueball_pos();
			create_penalty_ball_pos();

			create_8ball_scene(balls);
			create_ball_roll_pos();
			
			create_6hole_walls(walls);
				
			createluckeo();
		}

		
		
		
		/// <summary>
		/// Parks ball pos in slot 83 − 5·(numballinroll − 1): the first ball out goes to slot 83
		/// and the second to 78, one racked spacing (5 × 0.013908 = 0.0695) further along −x.
		/// ballroll must already be filled, and the coordinates are copied into a new vector.
		/// </summary>
		private static void setposinroll(int pos, int numballinroll) {
			int roll = ballroll.Length - 1 - (numballinroll - 1) * 5;
			balls.ball[pos].r = vmath.vec_xyz(ballroll[roll].x, ballroll[roll].y, ballroll[roll].z);
		}

   

		/// <summary>
		/// Steps are 0.2 × 1.014 × BALL_D ≈ 0.0139, so five steps equal one racked ball spacing.
		/// Slots 1–17 climb in +y from (-0.42, TABLE_W, -1), slots 18–24 repeat slot 17, and slots
		/// 25–83 run in +x from there, ending near x = 0.4006. Every slot has z = -1.
		/// </summary>
		private static void create_ball_roll_pos() {
			myVec a, b;
			double offset = 0.007;
			a = vmath.vec_scale((vmath.vec_xyz(0, MU_SLIDE, 0)), (1 + 2 * offset) * BALL_D);
			b = vmath.vec_scale((vmath.vec_xyz(MU_SLIDE, 0, 0)), (1 + 2 * offset) * BALL_D);
			ballroll[0] = vmath.vec_xyz(-0.42, TABLE_W, -1);
			for (int i = 1; i < 18; i++) {
				ballroll[i] = vmath.vec_add(ballroll[i - 1], a);
			}
			for (int i = 18; i < 25; i++) {
				ballroll[i] = ballroll[17];
			}
			for (int i = 25; i < 84; i++) {
				ballroll[i] = vmath.vec_add(ballroll[i - 1], b);
			}
		}

		/// <summary>
		/// Each step a, b, c or d is half a racked spacing, 0.5 × 1.014 × BALL_D ≈ 0.03477. Spots
		/// chain out from (0, -0.5334): seven steps each way along x, one each way along y, and
		/// four diagonal neighbours.
		/// </summary>
		private static void create_penalty_cueball_pos() {
			myVec a, b, c, d;
			double offset = 0.007;
			a = vmath.vec_scale((vmath.vec_xyz(-0.5, 0, 0)), (1 + 2 * offset) * BALL_D);
			b = vmath.vec_scale((vmath.vec_xyz(0.5, 0, 0)), (1 + 2 * offset) * BALL_D);
			c = vmath.vec_scale((vmath.vec_xyz(0, -0.5, 0)), (1 + 2 * offset) * BALL_D);
			d = vmath.vec_scale((vmath.vec_xyz(0, 0.5, 0)), (1 + 2 * offset) * BALL_D);
			cueballpenaltypos[0] = vmath.vec_xyz(0, -0.5334, 0);
			cueballpenaltypos[1] = vmath.vec_add(cueballpenaltypos[0], a);
			cueballpenaltypos[2] = vmath.vec_add(cueballpenaltypos[0], b);
			cueballpenaltypos[3] = vmath.vec_add(cueballpenaltypos[0], c);
			cueballpenaltypos[4] = vmath.vec_add(cueballpenaltypos[0], d);
			cueballpenaltypos[5] = vmath.vec_add(cueballpenaltypos[1], a);
			cueballpenaltypos[6] = vmath.vec_add(cueballpenaltypos[2], b);
			cueballpenaltypos[7] = vmath.vec_add(cueballpenaltypos[5], a);
			cueballpenaltypos[8] = vmath.vec_add(cueballpenaltypos[6], b);
			cueballpenaltypos[9] = vmath.vec_add(cueballpenaltypos[3], a);
			cueballpenaltypos[10] = vmath.vec_add(cueballpenaltypos[4], a);
			cueballpenaltypos[11] = vmath.vec_add(cueballpenaltypos[3], b);
			cueballpenaltypos[12] = vmath.vec_add(cueballpenaltypos[4], b);
			cueballpenaltypos[13] = vmath.vec_add(cueballpenaltypos[7], a);
			cueballpenaltypos[14] = vmath.vec_add(cueballpenaltypos[8], b);
			cueballpenaltypos[15] = vmath.vec_add(cueballpenaltypos[13], a);
			cueballpenaltypos[16] = vmath.vec_add(cueballpenaltypos[14], b);
			cueballpenaltypos[17] = vmath.vec_add(cueballpenaltypos[15], a);
			cueballpenaltypos[18] = vmath.vec_add(cueballpenaltypos[16], b);
			cueballpenaltypos[19] = vmath.vec_add(cueballpenaltypos[17], a);
			cueballpenaltypos[20] = vmath.vec_add(cueballpenaltypos[18], b);
		}

		/// <summary>
		/// Same half-spacing steps as create_penalty_cueball_pos, chained from the origin: seven
		/// steps each way along x, two each way along y, and eight spots off the axes.
		/// </summary>
		private static void create_penalty_ball_pos() {
			myVec a, b, c, d;
			double offset = 0.007;
			a = vmath.vec_scale((vmath.vec_xyz(-0.5, 0, 0)), (1 + 2 * offset) * BALL_D);
			b = vmath.vec_scale((vmath.vec_xyz(0.5, 0, 0)), (1 + 2 * offset) * BALL_D);
			c = vmath.vec_scale((vmath.vec_xyz(0, -0.5, 0)), (1 + 2 * offset) * BALL_D);
			d = vmath.vec_scale((vmath.vec_xyz(0, 0.5, 0)), (1 + 2 * offset) * BALL_D);
			ballpenaltypos[0] = vmath.vec_xyz(0, 0, 0);
			ballpenaltypos[1] = vmath.vec_add(ballpenaltypos[0], a);
			ballpenaltypos[2] = vmath.vec_add(ballpenaltypos[0], b);
			ballpenaltypos[3] = vmath.vec_add(ballpenaltypos[0], c);
			ballpenaltypos[4] = vmath.vec_add(ballpenaltypos[0], d);
			ballpenaltypos[5] = vmath.vec_add(ballpenaltypos[1], a);
			ballpenaltypos[6] = vmath.vec_add(ballpenaltypos[2], b);
			ballpenaltypos[7] = vmath.vec_add(ballpenaltypos[5], a);
			ballpenaltypos[8] = vmath.vec_add(ballpenaltypos[6], b);
			ballpenaltypos[9] = vmath.vec_add(ballpenaltypos[3], a);
			ballpenaltypos[10] = vmath.vec_add(ballpenaltypos[4], a);
			ballpenaltypos[11] = vmath.vec_add(ballpenaltypos[3], b);
			ballpenaltypos[12] = vmath.vec_add(ballpenaltypos[4], b);
			ballpenaltypos[13] = vmath.vec_add(ballpenaltypos[3], c);
			ballpenaltypos[14] = vmath.vec_add(ballpenaltypos[4], d);
			ballpenaltypos[15] = vmath.vec_add(ballpenaltypos[11], b);
			ballpenaltypos[16] = vmath.vec_add(ballpenaltypos[12], b);
			ballpenaltypos[17] = vmath.vec_add(ballpenaltypos[9], a);
			ballpenaltypos[18] = vmath.vec_add(ballpenaltypos[10], a);
			ballpenaltypos[19] = vmath.vec_add(ballpenaltypos[8], b);
			ballpenaltypos[20] = vmath.vec_add(ballpenaltypos[7], a);
			ballpenaltypos[21] = vmath.vec_add(ballpenaltypos[19], b);
			ballpenaltypos[22] = vmath.vec_add(ballpenaltypos[20], a);
			ballpenaltypos[23] = vmath.vec_add(ballpenaltypos[21], b);
			ballpenaltypos[24] = vmath.vec_add(ballpenaltypos[22], a);
			ballpenaltypos[25] = vmath.vec_add(ballpenaltypos[23], b);
			ballpenaltypos[26] = vmath.vec_add(ballpenaltypos[24], a);
		}

		/// <summary>
		/// Racks fifteen balls in a triangle with ball 0 on the other side of the table.
		/// place8ballnrs shuffles which ball sits where, and every racked ball is then nudged in a
		/// random direction. All b vectors come from a local Random, so orientations differ between
		/// runs.
		/// </summary>
		private static void create_8ball_scene(BallsType balls) {

			int i, up;
			myVec test, tier, l;
			double offset = 0.007;
			double alpha;
			myVec s;
			Random rng = new Random();
                                           
			balls.gametype = gameType.GAME_8BALL;
			balls.nr = 16;
			if(balls.ball != null)
				balls.ball = null;
			balls.ball = new BallType[balls.nr];

			for (i = 0; i < balls.nr; i++)
			{
				balls.ball[i] = new BallType();
			}

			// I = 2/5·m·(d/2)²; the sliding and rolling code in proceed_dt divides by it on every
			// step.
			for (i = 0; i < balls.nr; i++)
			{
				balls.ball[i].m = BALL_M;
				balls.ball[i].I = 2.0 / 5.0 * BALL_M * (BALL_D * 0.5) * (BALL_D * 0.5);
				balls.ball[i].d = BALL_D;
				balls.ball[i].v = vmath.vec_xyz(0, 0, 0);
				balls.ball[i].w = vmath.vec_xyz(0, 0, 0);
				// b[1] is the part of a second random vector orthogonal to b[0], normalised, and
				// b[2] their cross product, giving three mutually orthogonal unit vectors per
				// ball.
				balls.ball[i].b[0] = vmath.vec_unit(vmath.vec_xyz(rng.Next(RAND_MAX), rng.Next(RAND_MAX), rng.Next(RAND_MAX)));
				myVec buf = vmath.vec_xyz(rng.Next(RAND_MAX), rng.Next(RAND_MAX), rng.Next(RAND_MAX));
				balls.ball[i].b[1] = vmath.vec_unit(vmath.vec_diff(buf, vmath.vec_proj(buf, balls.ball[i].b[0])));
				balls.ball[i].b[2] = vmath.vec_cross(balls.ball[i].b[0], balls.ball[i].b[1]);
				balls.ball[i].in_game = 1;
				balls.ball[i].in_hole = 0;
			}

			// Spacing is (1 + 2·0.007)·BALL_D ≈ 0.06954, leaving a gap of 0.014·BALL_D ≈ 0.00096
			// between neighbours. test ≈ (-0.03477, 0.06022) steps to the next row and tier
			// (0.06954, 0) along a row, giving rows of 1, 2, 3, 4 and 5 balls.
			test = vmath.vec_scale((vmath.vec_xyz(-0.5, 0.5 * Math.Sqrt(3.0), 0)), (1 + 2 * offset) * BALL_D);
			tier = vmath.vec_scale((vmath.vec_xyz(1, 0, 0)), (1 + 2 * offset) * BALL_D);
			// Ball 0 starts at y = -TABLE_L/4 = -0.5334 and the apex ball at +0.5334, the same
			// distance from centre on opposite halves.
			balls.ball[0].r = vmath.vec_xyz(0, -TABLE_L / 4, 0);
			balls.ball[0].w = vmath.vec_xyz(0, 0, 0);
			balls.ball[1].r = vmath.vec_xyz(0, TABLE_L / 4 , 0);
			balls.ball[2].r = vmath.vec_add(balls.ball[1].r, test);
			balls.ball[3].r = vmath.vec_add(balls.ball[2].r, tier);
			balls.ball[4].r = vmath.vec_add(balls.ball[2].r, test);
			balls.ball[5].r = vmath.vec_add(balls.ball[4].r, tier);
			balls.ball[6].r = vmath.vec_add(balls.ball[5].r, tier);
			balls.ball[7].r = vmath.vec_add(balls.ball[4].r, test);
			balls.ball[8].r = vmath.vec_add(balls.ball[7].r, tier);
			balls.ball[9].r = vmath.vec_add(balls.ball[8].r, tier);
			balls.ball[10].r = vmath.vec_add(balls.ball[9].r, tier);
			balls.ball[11].r = vmath.vec_add(balls.ball[7].r, test);
			balls.ball[12].r = vmath.vec_add(balls.ball[11].r, tier);
			balls.ball[13].r = vmath.vec_add(balls.ball[12].r, tier);
			balls.ball[14].r = vmath.vec_add(balls.ball[13].r, tier);
			balls.ball[15].r = vmath.vec_add(balls.ball[14].r, tier);

			// Each nudge has length 0.95·0.007·BALL_D ≈ 0.000456, so two neighbours nudged
			// straight at each other close at most 0.0133·BALL_D of the 0.014·BALL_D gap and still
			// do not touch.
			place8ballnrs(balls);
			for (i = 1; i < balls.nr; i++) {
				alpha = rng.Next(RAND_MAX) / 65000.0 * 2 * vmath.M_PI;
				s = vmath.vec_scale(vmath.vec_xyz(Math.Cos(alpha), Math.Sin(alpha), 0), offset *  0.95 *  BALL_D);
				balls.ball[i].r = vmath.vec_add(balls.ball[i].r, s);
			}
			balls.ball[0].v = vmath.vec_xyz(0, 0, 0);
		}

		/// <summary>
		/// Sets nr to the array index, swaps balls 8 and 5 so ball 8 takes the middle of the third
		/// row, then swaps every other racked ball with a random partner that is neither 0 nor 8,
		/// so ball 8 never moves again.
		/// </summary>
		private static void place8ballnrs(BallsType balls) {
			int i, j;
			myVec s;
			Random rng = new Random();
			for (i = 0; i < balls.nr; i++)
				balls.ball[i].nr = i;

			s = balls.ball[8].r;
			balls.ball[8].r = balls.ball[5].r;
			balls.ball[5].r = s;

			for (i = 1; i < balls.nr; i++) {
				if (i != 8) {
					bool rand = false;
					do {
						// Next(65000) % 15 lies in 0..14, so j lies in 1..15; a draw of 8 is
						// rejected and repeated, keeping ball 8 in the centre slot.
						j = rng.Next(RAND_MAX) % (balls.nr - 1);
						j++;
						if (j != 8) 
							rand = true;
					} while (!rand);
					s = balls.ball[i].r;
					balls.ball[i].r = balls.ball[j].r;
					balls.ball[j].r = s;
				}
			}
		}

		/// <summary>
		/// Deterministic variant for replays or synced games. With bl false it racks using the
		/// caller's permutation newpos and offsets newarc; with bl true it places balls at
		/// posx/posy with in_game from ingame. This overload also fills ballroll, which parking
		/// pocketed balls needs.
		/// </summary>
		public static void Init(int[] newpos,double[] newarc, bool bl, double[] posx, double[] posy, int[] ingame)
		{
			for (int i = 0; i < 16; i++) {
				mywaccel[i] = new myVec(0,0,0);
			}

			balls = new BallsType();
			walls = new BordersType();

			create_penalty_cueball_pos();
			create_penalty_ball_pos();

			create_8ball_scene(balls,newpos,newarc,bl,posx,posy,ingame);
			create_ball_roll_pos();
			
			create_6hole_walls(walls);

			createluckeo();
		}

		/// <summary>
		/// Entry point for a shot; the direction, power and tip offsets pass unchanged to
		/// firstshot.
		/// </summary>
		public static void PlayShot(double dx, double dy, double dz, double power, double hpx, double hpy)
		{
			firstshot(dx, dy, dz, power, hpx, hpy);
	}

		/// <summary>
		/// Turns one cue stroke into the cue ball's v and w: v is -dir scaled by 7·power, and w
		/// comes from the cross product of dir with the tip offset. It also queues the cue sound.
		/// </summary>
		private static void firstshot(double dirx, double diry, double dirz, double power, double hpx, double hpy) {
			// A sideways offset beyond ±0.02 tilts dir by power·0.1 in z. Since v.z is zeroed
			// later, the tilt changes only ny and the spin, not the horizontal speed.
			if (Math.Abs(hpx) > 0.02) {
				dirz = (power) * 0.1;
			} else {
				dirz = 0;
			}

			queue_strength = power;
			queue_point_x = hpx;
			queue_point_y = hpy;
			dir = vmath.vec_xyz(dirx, diry, dirz);
			// nx = unit(ez × dir) is horizontal and ignores dir.z; ny = unit(nx × dir) is the
			// second axis across the stroke, so hitpoint = hpx·nx + hpy·ny lies on the plane
			// facing the cue.
			nx = vmath.vec_unit(vmath.vec_cross(vmath.vec_ez(), dir));
			ny = vmath.vec_unit(vmath.vec_cross(nx, dir));
			hitpoint = vmath.vec_add(vmath.vec_scale(nx, queue_point_x), vmath.vec_scale(ny, queue_point_y));
			// Speed is 7·power·|dir|; for a unit dir and power 0.5 this is 3.5 m/s, opposite to
			// dir.
			balls.ball[0].v = vmath.vec_scale(dir, -CUEBALL_MAXSPEED * queue_strength);
			
			float vol = (float) (vmath.vec_abs(balls.ball[0].v));
			// Volume is 0.5·|v|/9: full power gives 0.389, and anything under 0.02 (below about
			// 0.36 m/s) queues no sound.
			MainListAudio.volume = (float) ((0.5 *  vol) / 9.0);
			if (MainListAudio.volume > 0.02) {
				MainListAudio.numsound.Add(1);
			}

			if (!Convert.ToBoolean(options_jump_shots)) {
				balls.ball[0].v.z = 0;
			}
			
			// A centred hit gives no spin at all, which also avoids scaling a zero cross product.
			if (vmath.vec_abssq(hitpoint) == 0) {
				balls.ball[0].w = vmath.vec_xyz(0, 0, 0);
			}
			else
			{
				// For dir (0,1,0), hpx 0, hpy 0.01 and power 1: ny = (0,0,-1), hitpoint =
				// (0,0,-0.01), and the factor 42/0.06858² ≈ 8930 gives w = (-89.3,0,0). That spin
				// would roll toward +y while v = (0,-7,0), so positive hpy gives spin against the
				// travel.
				balls.ball[0].w = vmath.vec_scale(vmath.vec_cross(dir, hitpoint), 6 * CUEBALL_MAXSPEED * queue_strength / BALL_D / BALL_D);
			}
		}

		/// <summary>
		/// Same as the random shuffle but driven by the caller: after swapping 8 with 14 and 9 with
		/// 15, each ball i except 14 and 15 swaps places with ball newpos[i]. newpos needs at least
		/// 16 entries, each a valid ball index; newpos[0] is not read.
		/// </summary>
		private static void place8ballnrs(BallsType balls, int[] newpos) {
			int i;
			for (i = 0; i < balls.nr; i++)
				balls.ball[i].nr = i;
			
			myVec s = balls.ball[8].r;
			balls.ball[8].r =balls.ball[14].r;
			balls.ball[14].r = s;
			
			s = balls.ball[9].r;
			balls.ball[9].r = balls.ball[15].r;
			balls.ball[15].r = s;
			
			for (i = 1; i < balls.nr; i++) {
				
				if( i !=14 && i!=15)
				{
					s = balls.ball[i].r;
					balls.ball[i].r = balls.ball[newpos[i]].r;
					balls.ball[newpos[i]].r = s;
				}
				
			}
		}
		
		
		/// <summary>
		/// Builds all sixteen balls with fixed b vectors, so the same inputs always give the same
		/// starting state. With bl false it racks like the random version but uses newpos and
		/// newarc; with bl true it takes r from posx and posy and in_game from ingame, with no
		/// shuffle.
		/// </summary>
		private static void create_8ball_scene(BallsType balls, int[] newpos, double[] newarc, bool bl, double[] posx, double[] posy, int[] ingame) {
			int i;
			myVec test, tier;
			double offset = 0.007;
			
			balls.gametype = gameType.GAME_8BALL;
			balls.nr = 16;
			if(balls.ball != null)
				balls.ball = null;
			balls.ball = new BallType[balls.nr];
			for(i=0; i < balls.nr; i++)
			{
				balls.ball[i] = new BallType();
			}
			for(i=0; i < balls.nr; i++)
			{
				balls.ball[i].m = BALL_M;
				balls.ball[i].I = 2.0/5.0 *BALL_M *(BALL_D*0.5) * (BALL_D * 0.5);
				balls.ball[i].d = BALL_D;
				balls.ball[i].v = vmath.vec_xyz(0, 0, 0);
				balls.ball[i].w = vmath.vec_xyz(0, 0, 0);

				// Fixed rather than random b vectors keep two runs with equal arguments identical.
				balls.ball[i].b[0] = vmath.vec_unit(vmath.vec_xyz(200, 200, 200));
				myVec buf = vmath.vec_xyz(10, 10, 10);
				balls.ball[i].b[1] = vmath.vec_unit(vmath.vec_diff(buf, vmath.vec_proj(buf, balls.ball[i].b[0])));
				balls.ball[i].b[2] = vmath.vec_cross(balls.ball[i].b[0], balls.ball[i].b[1]);
				// With bl true, ingame[i] decides which balls are still in play; in_hole is
				// cleared either way.
				if (!bl) {
					balls.ball[i].in_game = 1;
					balls.ball[i].in_hole = 0;
				} else {
					balls.ball[i].in_game = ingame[i];
					balls.ball[i].in_hole = 0;
				}
			}

			if (!bl) {
				test = vmath.vec_scale((vmath.vec_xyz(-0.5, 0.5 * Math.Sqrt(3.0), 0)), (1 + 2 * offset) * BALL_D);
				tier = vmath.vec_scale((vmath.vec_xyz(1, 0, 0)), (1 + 2 * offset) * BALL_D);
				balls.ball[0].r = vmath.vec_xyz(0, -TABLE_L / 4, 0);
				balls.ball[0].w = vmath.vec_xyz(0, 0, 0);
				balls.ball[1].r = vmath.vec_xyz(0, TABLE_L / 4, 0);
				balls.ball[2].r = vmath.vec_add(balls.ball[1].r, test);
				balls.ball[3].r = vmath.vec_add(balls.ball[2].r, tier);
				balls.ball[4].r = vmath.vec_add(balls.ball[2].r, test);
				balls.ball[5].r = vmath.vec_add(balls.ball[4].r, tier);
				balls.ball[6].r = vmath.vec_add(balls.ball[5].r, tier);
				balls.ball[7].r = vmath.vec_add(balls.ball[4].r, test);
				balls.ball[8].r = vmath.vec_add(balls.ball[7].r, tier);
				balls.ball[9].r = vmath.vec_add(balls.ball[8].r, tier);
				balls.ball[10].r = vmath.vec_add(balls.ball[9].r, tier);
				balls.ball[11].r = vmath.vec_add(balls.ball[7].r, test);
				balls.ball[12].r = vmath.vec_add(balls.ball[11].r, tier);
				balls.ball[13].r = vmath.vec_add(balls.ball[12].r, tier);
				balls.ball[14].r = vmath.vec_add(balls.ball[13].r, tier);
				balls.ball[15].r = vmath.vec_add(balls.ball[14].r, tier);

				place8ballnrs(balls,newpos);
			}
			else
			{
				// Restored balls sit at z = 0 and keep nr equal to their index, since
				// place8ballnrs is not called on this path.
				for (i = 0; i < balls.nr; i++) {
					balls.ball[i].r = vmath.vec_xyz(posx[i], posy[i], 0);
				}
				for(i = 0; i < balls.nr; i++)
				{
					balls.ball[i].nr = i;
				}
			}
			if (!bl) {
				for (i = 1; i < balls.nr; i++) {
					// Ball i takes its offset from newarc[2i−1] and newarc[2i]: ball 1 uses
					// entries 1 and 2 and ball 15 entries 29 and 30, so newarc needs at least 31
					// entries and entry 0 is not read.
					myVec s = vmath.vec_xyz(newarc[2 * i-1], newarc[2 * i], 0);
					balls.ball[i].r = vmath.vec_add(balls.ball[i].r, s);
				}
			}
			balls.ball[0].v = vmath.vec_xyz(0, 0, 0);
		}

		/// <summary>
		/// Builds the thirty table borders, six pocket enclosures of ten borders each, and six
		/// holes, then copies the cushion coefficients into the static fields the collision code
		/// reads. pnr gives the border type: 3 is a plane triangle with normal n, and 2 is a
		/// segment from r1 to r2.
		/// </summary>
		private static void create_6hole_walls(BordersType walls){
			
			walls.nr = 30;

			// Enclosures are numbered 1 to 6 so in_hole can index them directly; index 0 is left
			// null.
			for(int i = 1; i < 7; i++){
				outwalls[i] = new BordersType();
				outwalls[i].nr = 10;
			}

			if(walls.border != null)
				walls.border = null;
			walls.border = new BorderType[walls.nr];

			for (int i = 1; i < 7; i++) {
				outwalls[i].border = new BorderType[outwalls[i].nr];
			}

			for (int i = 1; i < 7; i++) {
				for(int j = 0; j < outwalls[i].nr; j++){
					outwalls[i].border[j] = new BorderType();
				}
			}

			for (int i = 0; i < walls.nr; i++)
			{
				walls.border[i] = new BorderType();
			}

			
			// Each enclosure is five panels (borders 0–4, pnr 3) and five vertical corner edges
			// (borders 5–9, pnr 2). Panel k runs from the corner of edge 5+k to the corner of the
			// next edge, with r1 and r2 at z = ∓0.03429 over one corner and r3 at z = 0 over the
			// next.
			outwalls[1].border[5].pnr=2;
			outwalls[1].border[5].r1= vmath.vec_xyz(0.4299117,-0.1079056,-0.03429);
			outwalls[1].border[5].r2= vmath.vec_xyz(0.4299117,-0.1079056,0.03429);
			
			
			outwalls[1].border[0].pnr=3;
			outwalls[1].border[0].r1=vmath.vec_xyz(0.4299117,-0.1079056,-0.03429);
			outwalls[1].border[0].r2=vmath.vec_xyz(0.4299117,-0.1079056,0.03429);
			outwalls[1].border[0].r3=vmath.vec_xyz(0.6413718,-0.03094043,0);
			// The normal is the unit cross product of the vertical side r2−r1 with r3−r1, so it is
			// horizontal. For this panel it comes out about (-0.342, 0.940, 0), facing toward the
			// pocket centre at (0.5959, 0).
			outwalls[1].border[0].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[1].border[0].r2,outwalls[1].border[0].r1) ,vmath.vec_diff(outwalls[1].border[0].r3,outwalls[1].border[0].r1) ) );
			

			outwalls[1].border[6].pnr=2;
			outwalls[1].border[6].r1= vmath.vec_xyz(0.6413718,-0.03094043,-0.03429);
			outwalls[1].border[6].r2= vmath.vec_xyz(0.6413718,-0.03094043,0.03429);
			
			
			outwalls[1].border[1].pnr=3;
			outwalls[1].border[1].r1= vmath.vec_xyz(0.6413718,-0.03094043,-0.03429);
			outwalls[1].border[1].r2= vmath.vec_xyz(0.6413718,-0.03094043,0.03429);
			outwalls[1].border[1].r3= vmath.vec_xyz(0.6509,0,0);
			outwalls[1].border[1].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[1].border[1].r2,outwalls[1].border[1].r1) ,vmath.vec_diff(outwalls[1].border[1].r3,outwalls[1].border[1].r1) ) );
			



			outwalls[1].border[7].pnr=2;
			outwalls[1].border[7].r1= vmath.vec_xyz(0.6509,0,-0.03429);
			outwalls[1].border[7].r2= vmath.vec_xyz(0.6509,0,0.03429);
			
			
			outwalls[1].border[2].pnr=3;
			outwalls[1].border[2].r1=vmath.vec_xyz(0.6509,0,-0.03429);
			outwalls[1].border[2].r2=vmath.vec_xyz(0.6509,0,0.03429);
			outwalls[1].border[2].r3=vmath.vec_xyz(0.6413718,0.03094043,0);
			outwalls[1].border[2].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[1].border[2].r2,outwalls[1].border[2].r1) ,vmath.vec_diff(outwalls[1].border[2].r3,outwalls[1].border[2].r1) ) );
			



			outwalls[1].border[8].pnr=2;
			outwalls[1].border[8].r1= vmath.vec_xyz(0.6413718,0.03094043,-0.03429);
			outwalls[1].border[8].r2= vmath.vec_xyz(0.6413718,0.03094043,0.03429);
			
			
			outwalls[1].border[3].pnr=3;
			outwalls[1].border[3].r1= vmath.vec_xyz(0.6413718,0.03094043,-0.03429);
			outwalls[1].border[3].r2= vmath.vec_xyz(0.6413718,0.03094043,0.03429);
			outwalls[1].border[3].r3= vmath.vec_xyz(0.4299117,0.1079056,0);
			outwalls[1].border[3].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[1].border[3].r2,outwalls[1].border[3].r1) ,vmath.vec_diff(outwalls[1].border[3].r3,outwalls[1].border[3].r1) ) );
			
			

			outwalls[1].border[9].pnr=2;
			outwalls[1].border[9].r1= vmath.vec_xyz(0.4299117,0.1079056,-0.03429);
			outwalls[1].border[9].r2= vmath.vec_xyz(0.4299117,0.1079056,0.03429);
			
			
			outwalls[1].border[4].pnr=3;
			outwalls[1].border[4].r1= vmath.vec_xyz(0.4299117,0.1079056,-0.03429);
			outwalls[1].border[4].r2= vmath.vec_xyz(0.4299117,0.1079056,0.03429);
			// Panel 4 closes the mouth at x = 0.4299 with a normal along +x, into the pocket.
			// proceed_dt_euler_inhole treats a hit on this index as finishing the ball's pocket
			// run.
			outwalls[1].border[4].r3= vmath.vec_xyz(0.4299117,-0.1079056,0);
			outwalls[1].border[4].n=vmath.vec_unit( vmath.vec_cross( vmath.vec_diff(outwalls[1].border[4].r2,outwalls[1].border[4].r1) ,vmath.vec_diff(outwalls[1].border[4].r3,outwalls[1].border[4].r1) ) );
			
			
			


			outwalls[2].border[5].pnr=2;
			outwalls[2].border[5].r1= vmath.vec_xyz(-0.4299117,-0.1079056,-0.03429);
			outwalls[2].border[5].r2= vmath.vec_xyz(-0.4299117,-0.1079056,0.03429);
			
			
			outwalls[2].border[0].pnr=3;
			outwalls[2].border[0].r1=vmath.vec_xyz(-0.4299117,-0.1079056,-0.03429);
			outwalls[2].border[0].r2=vmath.vec_xyz(-0.4299117,-0.1079056,0.03429);
			outwalls[2].border[0].r3=vmath.vec_xyz(-0.6413718,-0.03094043,0);
			// In the mirrored pocket at -x the first difference is reversed (r1−r2), which flips
			// the cross product so each normal is the mirror image of its counterpart and still
			// faces into the enclosure.
			outwalls[2].border[0].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[2].border[0].r1,outwalls[2].border[0].r2) ,vmath.vec_diff(outwalls[2].border[0].r3,outwalls[2].border[0].r1) ) );
			

			outwalls[2].border[6].pnr=2;
			outwalls[2].border[6].r1= vmath.vec_xyz(-0.6413718,-0.03094043,-0.03429);
			outwalls[2].border[6].r2= vmath.vec_xyz(-0.6413718,-0.03094043,0.03429);
			
			
			outwalls[2].border[1].pnr=3;
			outwalls[2].border[1].r1= vmath.vec_xyz(-0.6413718,-0.03094043,-0.03429);
			outwalls[2].border[1].r2= vmath.vec_xyz(-0.6413718,-0.03094043,0.03429);
			outwalls[2].border[1].r3= vmath.vec_xyz(-0.6509,0,0);
			outwalls[2].border[1].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[2].border[1].r1,outwalls[2].border[1].r2) ,vmath.vec_diff(outwalls[2].border[1].r3,outwalls[2].border[1].r1) ) );
			



			outwalls[2].border[7].pnr=2;
			outwalls[2].border[7].r1= vmath.vec_xyz(-0.6509,0,-0.03429);
			outwalls[2].border[7].r2= vmath.vec_xyz(-0.6509,0,0.03429);
			
			
			outwalls[2].border[2].pnr=3;
			outwalls[2].border[2].r1=vmath.vec_xyz(-0.6509,0,-0.03429);
			outwalls[2].border[2].r2=vmath.vec_xyz(-0.6509,0,0.03429);
			outwalls[2].border[2].r3=vmath.vec_xyz(-0.6413718,0.03094043,0);
			outwalls[2].border[2].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[2].border[2].r1,outwalls[2].border[2].r2) ,vmath.vec_diff(outwalls[2].border[2].r3,outwalls[2].border[2].r1) ) );
			



			outwalls[2].border[8].pnr=2;
			outwalls[2].border[8].r1= vmath.vec_xyz(-0.6413718,0.03094043,-0.03429);
			outwalls[2].border[8].r2= vmath.vec_xyz(-0.6413718,0.03094043,0.03429);
			
			
			outwalls[2].border[3].pnr=3;
			outwalls[2].border[3].r1= vmath.vec_xyz(-0.6413718,0.03094043,-0.03429);
			outwalls[2].border[3].r2= vmath.vec_xyz(-0.6413718,0.03094043,0.03429);
			outwalls[2].border[3].r3= vmath.vec_xyz(-0.4299117,0.1079056,0);
			outwalls[2].border[3].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[2].border[3].r1,outwalls[2].border[3].r2) ,vmath.vec_diff(outwalls[2].border[3].r3,outwalls[2].border[3].r1) ) );
				
				

			outwalls[2].border[9].pnr=2;
			outwalls[2].border[9].r1= vmath.vec_xyz(-0.4299117,0.1079056,-0.03429);
			outwalls[2].border[9].r2= vmath.vec_xyz(-0.4299117,0.1079056,0.03429);
			
			
			outwalls[2].border[4].pnr=3;
			outwalls[2].border[4].r1= vmath.vec_xyz(-0.4299117,0.1079056,-0.03429);
			outwalls[2].border[4].r2= vmath.vec_xyz(-0.4299117,0.1079056,0.03429);
			outwalls[2].border[4].r3= vmath.vec_xyz(-0.4299117,-0.1079056,0);
			outwalls[2].border[4].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[2].border[4].r1,outwalls[2].border[4].r2) ,vmath.vec_diff(outwalls[2].border[4].r3,outwalls[2].border[4].r1) ) );




			
			// Corner enclosures 3 to 6 follow the same five-panel, five-edge layout. Each mirror
			// across x again reverses the first difference in the normal cross product (pockets 4
			// and 6), while pocket 5 is mirrored in both x and y and keeps the order.
			outwalls[3].border[5].pnr=2;
			outwalls[3].border[5].r1= vmath.vec_xyz(0.4757964,0.931416,-0.03429);
			outwalls[3].border[5].r2= vmath.vec_xyz(0.4757964,0.931416,0.03429);
			
			
			outwalls[3].border[0].pnr=3;
			outwalls[3].border[0].r1=vmath.vec_xyz(0.4757964,0.931416,-0.03429);
			outwalls[3].border[0].r2=vmath.vec_xyz(0.4757964,0.931416,0.03429);
			outwalls[3].border[0].r3=vmath.vec_xyz(0.6213574,1.076976,0);
			outwalls[3].border[0].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[3].border[0].r2,outwalls[3].border[0].r1) ,vmath.vec_diff(outwalls[3].border[0].r3,outwalls[3].border[0].r1) ) );
			

			outwalls[3].border[6].pnr=2;
			outwalls[3].border[6].r1= vmath.vec_xyz(0.6213574,1.076976,-0.03429);
			outwalls[3].border[6].r2= vmath.vec_xyz(0.6213574,1.076976,0.03429);
			
			
			outwalls[3].border[1].pnr=3;
			outwalls[3].border[1].r1= vmath.vec_xyz(0.6213574,1.076976,-0.03429);
			outwalls[3].border[1].r2= vmath.vec_xyz(0.6213574,1.076976,0.03429);
			outwalls[3].border[1].r3= vmath.vec_xyz(0.6053901,1.13879,0);
			outwalls[3].border[1].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[3].border[1].r2,outwalls[3].border[1].r1) ,vmath.vec_diff(outwalls[3].border[1].r3,outwalls[3].border[1].r1) ) );
			

			outwalls[3].border[7].pnr=2;
			outwalls[3].border[7].r1= vmath.vec_xyz(0.6053901,1.13879,-0.03429);
			outwalls[3].border[7].r2= vmath.vec_xyz(0.6053901,1.13879,0.03429);
			
			
			outwalls[3].border[2].pnr=3;
			outwalls[3].border[2].r1=vmath.vec_xyz(0.6053901,1.13879,-0.03429);
			outwalls[3].border[2].r2=vmath.vec_xyz(0.6053901,1.13879,0.03429);
			outwalls[3].border[2].r3=vmath.vec_xyz(0.5435758,1.154757,0);
			outwalls[3].border[2].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[3].border[2].r2,outwalls[3].border[2].r1) ,vmath.vec_diff(outwalls[3].border[2].r3,outwalls[3].border[2].r1) ) );
			

			outwalls[3].border[8].pnr=2;
			outwalls[3].border[8].r1= vmath.vec_xyz(0.5435758,1.154757,-0.03429);
			outwalls[3].border[8].r2= vmath.vec_xyz(0.5435758,1.154757,0.03429);
			
			
			outwalls[3].border[3].pnr=3;
			outwalls[3].border[3].r1= vmath.vec_xyz(0.5435758,1.154757,-0.03429);
			outwalls[3].border[3].r2= vmath.vec_xyz(0.5435758,1.154757,0.03429);
			outwalls[3].border[3].r3= vmath.vec_xyz(0.3980139,1.009195,0);
			outwalls[3].border[3].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[3].border[3].r2,outwalls[3].border[3].r1) ,vmath.vec_diff(outwalls[3].border[3].r3,outwalls[3].border[3].r1) ) );
			

			outwalls[3].border[9].pnr=2;
			outwalls[3].border[9].r1= vmath.vec_xyz(0.3980139,1.009195,-0.03429);
			outwalls[3].border[9].r2= vmath.vec_xyz(0.3980139,1.009195,0.03429);
			
			
			outwalls[3].border[4].pnr=3;
			outwalls[3].border[4].r1= vmath.vec_xyz(0.3980139,1.009195,-0.03429);
			outwalls[3].border[4].r2= vmath.vec_xyz(0.3980139,1.009195,0.03429);
			outwalls[3].border[4].r3= vmath.vec_xyz(0.4757964,0.931416,0);
			outwalls[3].border[4].n=vmath.vec_unit( vmath.vec_cross( vmath.vec_diff(outwalls[3].border[4].r2,outwalls[3].border[4].r1) ,vmath.vec_diff(outwalls[3].border[4].r3,outwalls[3].border[4].r1) ) );
			



			outwalls[4].border[5].pnr=2;
			outwalls[4].border[5].r1= vmath.vec_xyz(-0.4757964,0.931416,-0.03429);
			outwalls[4].border[5].r2= vmath.vec_xyz(-0.4757964,0.931416,0.03429);
			
			
			outwalls[4].border[0].pnr=3;
			outwalls[4].border[0].r1=vmath.vec_xyz(-0.4757964,0.931416,-0.03429);
			outwalls[4].border[0].r2=vmath.vec_xyz(-0.4757964,0.931416,0.03429);
			outwalls[4].border[0].r3=vmath.vec_xyz(-0.6213574,1.076976,0);
			outwalls[4].border[0].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[4].border[0].r1,outwalls[4].border[0].r2) ,vmath.vec_diff(outwalls[4].border[0].r3,outwalls[4].border[0].r1) ) );
			

			outwalls[4].border[6].pnr=2;
			outwalls[4].border[6].r1= vmath.vec_xyz(-0.6213574,1.076976,-0.03429);
			outwalls[4].border[6].r2= vmath.vec_xyz(-0.6213574,1.076976,0.03429);
			
			
			outwalls[4].border[1].pnr=3;
			outwalls[4].border[1].r1= vmath.vec_xyz(-0.6213574,1.076976,-0.03429);
			outwalls[4].border[1].r2= vmath.vec_xyz(-0.6213574,1.076976,0.03429);
			outwalls[4].border[1].r3= vmath.vec_xyz(-0.6053901,1.13879,0);
			outwalls[4].border[1].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[4].border[1].r1,outwalls[4].border[1].r2) ,vmath.vec_diff(outwalls[4].border[1].r3,outwalls[4].border[1].r1) ) );
			

			outwalls[4].border[7].pnr=2;
			outwalls[4].border[7].r1= vmath.vec_xyz(-0.6053901,1.13879,-0.03429);
			outwalls[4].border[7].r2= vmath.vec_xyz(-0.6053901,1.13879,0.03429);
			
			
			outwalls[4].border[2].pnr=3;
			outwalls[4].border[2].r1=vmath.vec_xyz(-0.6053901,1.13879,-0.03429);
			outwalls[4].border[2].r2=vmath.vec_xyz(-0.6053901,1.13879,0.03429);
			outwalls[4].border[2].r3=vmath.vec_xyz(-0.5435758,1.154757,0);
			outwalls[4].border[2].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[4].border[2].r1,outwalls[4].border[2].r2) ,vmath.vec_diff(outwalls[4].border[2].r3,outwalls[4].border[2].r1) ) );
			

			outwalls[4].border[8].pnr=2;
			outwalls[4].border[8].r1= vmath.vec_xyz(-0.5435758,1.154757,-0.03429);
			outwalls[4].border[8].r2= vmath.vec_xyz(-0.5435758,1.154757,0.03429);
			
			
			outwalls[4].border[3].pnr=3;
			outwalls[4].border[3].r1= vmath.vec_xyz(-0.5435758,1.154757,-0.03429);
			outwalls[4].border[3].r2= vmath.vec_xyz(-0.5435758,1.154757,0.03429);
			outwalls[4].border[3].r3= vmath.vec_xyz(-0.3980139,1.009195,0);
			outwalls[4].border[3].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[4].border[3].r1,outwalls[4].border[3].r2) ,vmath.vec_diff(outwalls[4].border[3].r3,outwalls[4].border[3].r1) ) );
			

			outwalls[4].border[9].pnr=2;
			outwalls[4].border[9].r1= vmath.vec_xyz(-0.3980139,1.009195,-0.03429);
			outwalls[4].border[9].r2= vmath.vec_xyz(-0.3980139,1.009195,0.03429);
			
			
			outwalls[4].border[4].pnr=3;
			outwalls[4].border[4].r1= vmath.vec_xyz(-0.3980139,1.009195,-0.03429);
			outwalls[4].border[4].r2= vmath.vec_xyz(-0.3980139,1.009195,0.03429);
			outwalls[4].border[4].r3= vmath.vec_xyz(-0.4757964,0.931416,0);
			outwalls[4].border[4].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[4].border[4].r1,outwalls[4].border[4].r2) ,vmath.vec_diff(outwalls[4].border[4].r3,outwalls[4].border[4].r1) ) );
			
			




			outwalls[5].border[5].pnr=2;
			outwalls[5].border[5].r1= vmath.vec_xyz(-0.4757964,-0.931416,-0.03429);
			outwalls[5].border[5].r2= vmath.vec_xyz(-0.4757964,-0.931416,0.03429);
			
			
			outwalls[5].border[0].pnr=3;
			outwalls[5].border[0].r1=vmath.vec_xyz(-0.4757964,-0.931416,-0.03429);
			outwalls[5].border[0].r2=vmath.vec_xyz(-0.4757964,-0.931416,0.03429);
			outwalls[5].border[0].r3=vmath.vec_xyz(-0.6213574,-1.076976,0);
			outwalls[5].border[0].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[5].border[0].r2,outwalls[5].border[0].r1) ,vmath.vec_diff(outwalls[5].border[0].r3,outwalls[5].border[0].r1) ) );
			

			outwalls[5].border[6].pnr=2;
			outwalls[5].border[6].r1= vmath.vec_xyz(-0.6213574,-1.076976,-0.03429);
			outwalls[5].border[6].r2= vmath.vec_xyz(-0.6213574,-1.076976,0.03429);
			
			
			outwalls[5].border[1].pnr=3;
			outwalls[5].border[1].r1= vmath.vec_xyz(-0.6213574,-1.076976,-0.03429);
			outwalls[5].border[1].r2= vmath.vec_xyz(-0.6213574,-1.076976,0.03429);
			outwalls[5].border[1].r3= vmath.vec_xyz(-0.6053901,-1.13879,0);
			outwalls[5].border[1].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[5].border[1].r2,outwalls[5].border[1].r1) ,vmath.vec_diff(outwalls[5].border[1].r3,outwalls[5].border[1].r1) ) );
			

			outwalls[5].border[7].pnr=2;
			outwalls[5].border[7].r1= vmath.vec_xyz(-0.6053901,-1.13879,-0.03429);
			outwalls[5].border[7].r2= vmath.vec_xyz(-0.6053901,-1.13879,0.03429);
			
			
			outwalls[5].border[2].pnr=3;
			outwalls[5].border[2].r1=vmath.vec_xyz(-0.6053901,-1.13879,-0.03429);
			outwalls[5].border[2].r2=vmath.vec_xyz(-0.6053901,-1.13879,0.03429);
			outwalls[5].border[2].r3=vmath.vec_xyz(-0.5435758,-1.154757,0);
			outwalls[5].border[2].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[5].border[2].r2,outwalls[5].border[2].r1) ,vmath.vec_diff(outwalls[5].border[2].r3,outwalls[5].border[2].r1) ) );
			

			outwalls[5].border[8].pnr=2;
			outwalls[5].border[8].r1= vmath.vec_xyz(-0.5435758,-1.154757,-0.03429);
			outwalls[5].border[8].r2= vmath.vec_xyz(-0.5435758,-1.154757,0.03429);
			
			
			outwalls[5].border[3].pnr=3;
			outwalls[5].border[3].r1= vmath.vec_xyz(-0.5435758,-1.154757,-0.03429);
			outwalls[5].border[3].r2= vmath.vec_xyz(-0.5435758,-1.154757,0.03429);
			outwalls[5].border[3].r3= vmath.vec_xyz(-0.3980139,-1.009195,0);
			outwalls[5].border[3].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[5].border[3].r2,outwalls[5].border[3].r1) ,vmath.vec_diff(outwalls[5].border[3].r3,outwalls[5].border[3].r1) ) );
			

			outwalls[5].border[9].pnr=2;
			outwalls[5].border[9].r1= vmath.vec_xyz(-0.3980139,-1.009195,-0.03429);
			outwalls[5].border[9].r2= vmath.vec_xyz(-0.3980139,-1.009195,0.03429);
			
			
			outwalls[5].border[4].pnr=3;
			outwalls[5].border[4].r1= vmath.vec_xyz(-0.3980139,-1.009195,-0.03429);
			outwalls[5].border[4].r2= vmath.vec_xyz(-0.3980139,-1.009195,0.03429);
			outwalls[5].border[4].r3= vmath.vec_xyz(-0.4757964,-0.931416,0);
			outwalls[5].border[4].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[5].border[4].r2,outwalls[5].border[4].r1) ,vmath.vec_diff(outwalls[5].border[4].r3,outwalls[5].border[4].r1) ) );
				
				
				



			outwalls[6].border[5].pnr=2;
			outwalls[6].border[5].r1= vmath.vec_xyz(0.4757964,-0.931416,-0.03429);
			outwalls[6].border[5].r2= vmath.vec_xyz(0.4757964,-0.931416,0.03429);
			
			
			outwalls[6].border[0].pnr=3;
			outwalls[6].border[0].r1=vmath.vec_xyz(0.4757964,-0.931416,-0.03429);
			outwalls[6].border[0].r2=vmath.vec_xyz(0.4757964,-0.931416,0.03429);
			outwalls[6].border[0].r3=vmath.vec_xyz(0.6213574,-1.076976,0);
			outwalls[6].border[0].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[6].border[0].r1,outwalls[6].border[0].r2) ,vmath.vec_diff(outwalls[6].border[0].r3,outwalls[6].border[0].r1) ) );
			

			outwalls[6].border[6].pnr=2;
			outwalls[6].border[6].r1= vmath.vec_xyz(0.6213574,-1.076976,-0.03429);
			outwalls[6].border[6].r2= vmath.vec_xyz(0.6213574,-1.076976,0.03429);
			
			
			outwalls[6].border[1].pnr=3;
			outwalls[6].border[1].r1= vmath.vec_xyz(0.6213574,-1.076976,-0.03429);
			outwalls[6].border[1].r2= vmath.vec_xyz(0.6213574,-1.076976,0.03429);
			outwalls[6].border[1].r3= vmath.vec_xyz(0.6053901,-1.13879,0);
			outwalls[6].border[1].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[6].border[1].r1,outwalls[6].border[1].r2) ,vmath.vec_diff(outwalls[6].border[1].r3,outwalls[6].border[1].r1) ) );
			

			outwalls[6].border[7].pnr=2;
			outwalls[6].border[7].r1= vmath.vec_xyz(0.6053901,-1.13879,-0.03429);
			outwalls[6].border[7].r2= vmath.vec_xyz(0.6053901,-1.13879,0.03429);
			
			
			outwalls[6].border[2].pnr=3;
			outwalls[6].border[2].r1=vmath.vec_xyz(0.6053901,-1.13879,-0.03429);
			outwalls[6].border[2].r2=vmath.vec_xyz(0.6053901,-1.13879,0.03429);
			outwalls[6].border[2].r3=vmath.vec_xyz(0.5435758,-1.154757,0);
			outwalls[6].border[2].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[6].border[2].r1,outwalls[6].border[2].r2) ,vmath.vec_diff(outwalls[6].border[2].r3,outwalls[6].border[2].r1) ) );
			

			outwalls[6].border[8].pnr=2;
			outwalls[6].border[8].r1= vmath.vec_xyz(0.5435758,-1.154757,-0.03429);
			outwalls[6].border[8].r2= vmath.vec_xyz(0.5435758,-1.154757,0.03429);
			
			
			outwalls[6].border[3].pnr=3;
			outwalls[6].border[3].r1= vmath.vec_xyz(0.5435758,-1.154757,-0.03429);
			outwalls[6].border[3].r2= vmath.vec_xyz(0.5435758,-1.154757,0.03429);
			outwalls[6].border[3].r3= vmath.vec_xyz(0.3980139,-1.009195,0);
			outwalls[6].border[3].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[6].border[3].r1,outwalls[6].border[3].r2) ,vmath.vec_diff(outwalls[6].border[3].r3,outwalls[6].border[3].r1) ) );
			

			outwalls[6].border[9].pnr=2;
			outwalls[6].border[9].r1= vmath.vec_xyz(0.3980139,-1.009195,-0.03429);
			outwalls[6].border[9].r2= vmath.vec_xyz(0.3980139,-1.009195,0.03429);
			
			
			outwalls[6].border[4].pnr=3;
			outwalls[6].border[4].r1= vmath.vec_xyz(0.3980139,-1.009195,-0.03429);
			outwalls[6].border[4].r2= vmath.vec_xyz(0.3980139,-1.009195,0.03429);
			outwalls[6].border[4].r3= vmath.vec_xyz(0.4757964,-0.931416,0);
			outwalls[6].border[4].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(outwalls[6].border[4].r1,outwalls[6].border[4].r2) ,vmath.vec_diff(outwalls[6].border[4].r3,outwalls[6].border[4].r1) ) );

			
			// Straight cushions 0 to 5 are thin triangles whose points at z = ±BALL_D/2 sit at one
			// end and whose z = 0 point sits at the other end. A ball centre at z = 0 is therefore
			// inside the triangle across the cushion's whole length; here that is y from 0.070 to
			// 0.989 on x = +0.5334, with n pointing onto the cloth.
			walls.border[0].pnr=3;
			walls.border[0].r1=vmath.vec_xyz(TABLE_L/4,0.9890182540654595,-BALL_D/2);
			walls.border[0].r2=vmath.vec_xyz(TABLE_L/4,HOLE2_WH,0);
			walls.border[0].r3=vmath.vec_xyz(TABLE_L/4,0.9890182540654595,BALL_D/2);
			walls.border[0].n=vmath.vec_xyz(-1,0,0);
			
			walls.border[1].pnr=3;
			walls.border[1].r1=vmath.vec_xyz(TABLE_L/4,-0.9890182540654595,-BALL_D/2);
			walls.border[1].r2=vmath.vec_xyz(TABLE_L/4, -HOLE2_WH ,0);
			walls.border[1].r3=vmath.vec_xyz(TABLE_L/4,-0.9890182540654595,BALL_D/2);
			walls.border[1].n=vmath.vec_xyz(-1,0,0);
			
			walls.border[2].pnr=3;
			walls.border[2].r1=vmath.vec_xyz(-TABLE_L/4,0.9890182540654595,-BALL_D/2);
			walls.border[2].r2=vmath.vec_xyz(-TABLE_L/4,HOLE2_WH,0);
			walls.border[2].r3=vmath.vec_xyz(-TABLE_L/4,0.9890182540654595,BALL_D/2);
			walls.border[2].n=vmath.vec_xyz(1,0,0);
			
			walls.border[3].pnr=3;
			walls.border[3].r1=vmath.vec_xyz(-TABLE_L/4,-0.9890182540654595,-BALL_D/2);
			walls.border[3].r2=vmath.vec_xyz(-TABLE_L/4,-HOLE2_WH ,0);
			walls.border[3].r3=vmath.vec_xyz(-TABLE_L/4,-0.9890182540654595,BALL_D/2);
			walls.border[3].n=vmath.vec_xyz(1,0,0);
			
			walls.border[4].pnr=3;
			walls.border[4].r1=vmath.vec_xyz(-0.4556182540654595,TABLE_W,-BALL_D/2);
			walls.border[4].r2=vmath.vec_xyz(0.4556182540654595,TABLE_W,0);
			walls.border[4].r3=vmath.vec_xyz(-0.4556182540654595,TABLE_W,BALL_D/2);
			walls.border[4].n=vmath.vec_xyz(0,-1,0);
			
			walls.border[5].pnr=3;
			walls.border[5].r1=vmath.vec_xyz(-0.4556182540654595,-TABLE_W,-BALL_D/2);
			walls.border[5].r2=vmath.vec_xyz(0.4556182540654595,-TABLE_W,0);
			walls.border[5].r3=vmath.vec_xyz(-0.4556182540654595,-TABLE_W,BALL_D/2);
			walls.border[5].n=vmath.vec_xyz(0,1,0);
			
			
			

			// Borders 6 to 17 are vertical segments at the cushion ends beside each pocket; pnr 2
			// makes the solver treat them as round edges a ball can strike from any side.
			walls.border[6].pnr=2;
			walls.border[6].r1=vmath.vec_xyz(TABLE_L/4,0.9890182540654595,-BALL_D/2);
			walls.border[6].r2=vmath.vec_xyz(TABLE_L/4,0.9890182540654595,BALL_D/2);
			
			walls.border[7].pnr=2;
			walls.border[7].r1=vmath.vec_xyz(TABLE_L/4,HOLE2_WH,-BALL_D/2);
			walls.border[7].r2=vmath.vec_xyz(TABLE_L/4,HOLE2_WH,BALL_D/2);
			
			walls.border[8].pnr=2;
			walls.border[8].r1=vmath.vec_xyz(TABLE_L/4,-HOLE2_WH,-BALL_D/2);
			walls.border[8].r2=vmath.vec_xyz(TABLE_L/4,-HOLE2_WH,BALL_D/2);
			
			walls.border[9].pnr=2;
			walls.border[9].r1=vmath.vec_xyz(TABLE_L/4,-0.9890182540654595,-BALL_D/2);
			walls.border[9].r2=vmath.vec_xyz(TABLE_L/4,-0.9890182540654595,BALL_D/2);
			
			walls.border[10].pnr=2;
			walls.border[10].r1=vmath.vec_xyz(-TABLE_L/4,0.9890182540654595,-BALL_D/2);
			walls.border[10].r2=vmath.vec_xyz(-TABLE_L/4,0.9890182540654595,BALL_D/2);
			
			walls.border[11].pnr=2;
			walls.border[11].r1=vmath.vec_xyz(-TABLE_L/4,HOLE2_WH,-BALL_D/2);
			walls.border[11].r2=vmath.vec_xyz(-TABLE_L/4,HOLE2_WH,BALL_D/2);
			
			walls.border[12].pnr=2;
			walls.border[12].r1=vmath.vec_xyz(-TABLE_L/4,-0.9890182540654595,-BALL_D/2);
			walls.border[12].r2=vmath.vec_xyz(-TABLE_L/4,-0.9890182540654595,BALL_D/2);
			
			walls.border[13].pnr=2;
			walls.border[13].r1=vmath.vec_xyz(-TABLE_L/4,-HOLE2_WH,-BALL_D/2);
			walls.border[13].r2=vmath.vec_xyz(-TABLE_L/4,-HOLE2_WH,BALL_D/2);
			
			walls.border[14].pnr=2;
			walls.border[14].r1=vmath.vec_xyz(0.4556182540654595,-TABLE_W,-BALL_D/2);
			walls.border[14].r2=vmath.vec_xyz(0.4556182540654595,-TABLE_W,BALL_D/2);
			
			walls.border[15].pnr=2;
			walls.border[15].r1=vmath.vec_xyz(-0.4556182540654595,-TABLE_W,-BALL_D/2);
			walls.border[15].r2=vmath.vec_xyz(-0.4556182540654595,-TABLE_W,BALL_D/2);
			
			walls.border[16].pnr=2;
			walls.border[16].r1=vmath.vec_xyz(0.4556182540654595,TABLE_W,-BALL_D/2);
			walls.border[16].r2=vmath.vec_xyz(0.4556182540654595,TABLE_W,BALL_D/2);
			
			walls.border[17].pnr=2;
			walls.border[17].r1=vmath.vec_xyz(-0.4556182540654595,TABLE_W,-BALL_D/2);
			walls.border[17].r2=vmath.vec_xyz(-0.4556182540654595,TABLE_W,BALL_D/2);
			
			// Borders 18 to 29 are planes through a cushion end, angled out toward the pocket by a
			// third point far outside the table, forming the pocket jaws. Their normals come from
			// cross products, with the operand order chosen per side so each faces the cloth.
			walls.border[18].pnr=3;
			walls.border[18].r1=vmath.vec_xyz(TABLE_L/4,0.9890182540654595,-BALL_D/2);
			walls.border[18].r2=vmath.vec_xyz(TABLE_L/4,0.9890182540654595,BALL_D/2);
			walls.border[18].r3=vmath.vec_xyz(1.5333999999999999,1.9890182540654595,0);
			walls.border[18].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(walls.border[18].r2, walls.border[18].r1),vmath.vec_diff(walls.border[18].r3, walls.border[18].r1)));
			
			walls.border[19].pnr=3;
			walls.border[19].r1=vmath.vec_xyz(0.4556182540654595,TABLE_W,-BALL_D/2);
			walls.border[19].r2 =vmath.vec_xyz(0.4556182540654595,TABLE_W,BALL_D/2);
			walls.border[19].r3=vmath.vec_xyz(1.4556182540654596,2.0667999999999997,0);
			walls.border[19].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(walls.border[19].r1,walls.border[19].r2),vmath.vec_diff(walls.border[19].r3,walls.border[19].r1)));
			
			walls.border[20].pnr=3;
			walls.border[20].r1=vmath.vec_xyz(-TABLE_L/4,0.9890182540654595,-BALL_D/2);
			walls.border[20].r2=vmath.vec_xyz(-TABLE_L/4,0.9890182540654595,BALL_D/2);
			walls.border[20].r3=vmath.vec_xyz(-1.5333999999999999,1.9890182540654595,0);
			walls.border[20].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(walls.border[20].r1, walls.border[20].r2),vmath.vec_diff(walls.border[20].r3, walls.border[20].r1)));

			walls.border[21].pnr=3;
			walls.border[21].r1=vmath.vec_xyz(-0.4556182540654595,TABLE_W,-BALL_D/2);
			walls.border[21].r2=vmath.vec_xyz(-0.4556182540654595,TABLE_W,BALL_D/2);
			walls.border[21].r3=vmath.vec_xyz(-1.4556182540654596,2.0667999999999997,0);
			walls.border[21].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(walls.border[21].r2,walls.border[21].r1),vmath.vec_diff(walls.border[21].r3,walls.border[21].r1)));
			
			walls.border[22].pnr=3;
			walls.border[22].r1=vmath.vec_xyz(TABLE_L/4,-0.9890182540654595,-BALL_D/2);
			walls.border[22].r2=vmath.vec_xyz(TABLE_L/4,-0.9890182540654595,BALL_D/2);
			walls.border[22].r3=vmath.vec_xyz(1.5333999999999999,-1.9890182540654595,0);
			walls.border[22].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(walls.border[22].r1, walls.border[22].r2),vmath.vec_diff(walls.border[22].r3, walls.border[22].r1)));
			
			walls.border[23].pnr=3;
			walls.border[23].r1=vmath.vec_xyz(0.4556182540654595,-TABLE_W,-BALL_D/2);
			walls.border[23].r2=vmath.vec_xyz(0.4556182540654595,-TABLE_W,BALL_D/2);
			walls.border[23].r3=vmath.vec_xyz(1.4556182540654596,-2.0667999999999997,0);
			walls.border[23].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(walls.border[23].r2,walls.border[23].r1),vmath.vec_diff(walls.border[23].r3,walls.border[23].r1)));
			
			walls.border[24].pnr=3;
			walls.border[24].r1=vmath.vec_xyz(-TABLE_L/4,-0.9890182540654595,-BALL_D/2);
			walls.border[24].r2=vmath.vec_xyz(-TABLE_L/4,-0.9890182540654595,BALL_D/2);
			walls.border[24].r3=vmath.vec_xyz(-1.5333999999999999,-1.9890182540654595,0);
			walls.border[24].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(walls.border[24].r2, walls.border[24].r1),vmath.vec_diff(walls.border[24].r3, walls.border[24].r1)));

			walls.border[25].pnr=3;
			walls.border[25].r1=vmath.vec_xyz(-0.4556182540654595,-TABLE_W,-BALL_D/2);
			walls.border[25].r2=vmath.vec_xyz(-0.4556182540654595,-TABLE_W,BALL_D/2);
			walls.border[25].r3=vmath.vec_xyz(-1.4556182540654596,-2.0667999999999997,0);
			walls.border[25].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(walls.border[25].r1,walls.border[25].r2),vmath.vec_diff(walls.border[25].r3,walls.border[25].r1)));
			
			walls.border[26].pnr=3;
			walls.border[26].r1=vmath.vec_xyz(-TABLE_L/4,HOLE2_WH,-BALL_D/2);
			walls.border[26].r2=vmath.vec_xyz(-TABLE_L/4,HOLE2_WH,BALL_D/2);
			walls.border[26].r3=vmath.vec_xyz(-1.5333999999999999,-0.29373105,0);
			walls.border[26].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(walls.border[26].r2, walls.border[26].r1),vmath.vec_diff(walls.border[26].r3, walls.border[26].r1)));
			
			walls.border[27].pnr=3;
			walls.border[27].r1=vmath.vec_xyz(-TABLE_L/4,-HOLE2_WH,-BALL_D/2);
			walls.border[27].r2=vmath.vec_xyz(-TABLE_L/4,-HOLE2_WH,BALL_D/2);
			walls.border[27].r3=vmath.vec_xyz(-1.5333999999999999,0.29373105,0);
			walls.border[27].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(walls.border[27].r1,walls.border[27].r2),vmath.vec_diff(walls.border[27].r3,walls.border[27].r1)));

			walls.border[28].pnr=3;
			walls.border[28].r1=vmath.vec_xyz(TABLE_L/4,HOLE2_WH,-BALL_D/2);
			walls.border[28].r2=vmath.vec_xyz(TABLE_L/4,HOLE2_WH,BALL_D/2);
			walls.border[28].r3=vmath.vec_xyz(1.5333999999999999,-0.29373105,0);
			walls.border[28].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(walls.border[28].r1, walls.border[28].r2),vmath.vec_diff(walls.border[28].r3, walls.border[28].r1)));
			
			walls.border[29].pnr=3;
			walls.border[29].r1=vmath.vec_xyz(TABLE_L/4,-HOLE2_WH,-BALL_D/2);
			walls.border[29].r2=vmath.vec_xyz(TABLE_L/4,-HOLE2_WH,BALL_D/2);
			walls.border[29].r3=vmath.vec_xyz(1.5333999999999999,0.29373105,0);
			walls.border[29].n=vmath.vec_unit(vmath.vec_cross(vmath.vec_diff(walls.border[29].r2,walls.border[29].r1),vmath.vec_diff(walls.border[29].r3,walls.border[29].r1)));

			// All thirty borders get the same coefficients, but only border 0's values are copied
			// into the static fields used in play.
			for (int i = 0; i < walls.nr; i++)
			{
				walls.border[i].mu = 0.100000;
				walls.border[i].loss0 = 0.200000;
				walls.border[i].loss_max = 0.500000;
				walls.border[i].loss_wspeed = 4.000000;
			}

			// Holes 0 and 1 are the side pockets at x = ±0.5959 with radius HOLE2_R, and holes 2
			// to 5 the corners with HOLE1_R. ball_in_hole returns index + 1, which also selects
			// outwalls and luckeo.
			walls.holenr = 6;
			if(walls.hole != null)
				walls.hole = null;
			walls.hole = new HoleType[walls.holenr];
			
			for (int i = 0; i < walls.holenr; i++)
			{
				walls.hole[i] = new HoleType();
			}
				
	
			walls.hole[0].aim=vmath.vec_xyz(0.5134,0,0);
			walls.hole[0].pos=vmath.vec_xyz(0.5959,0,0);
			walls.hole[0].r=HOLE2_R;
			
			walls.hole[1].aim=vmath.vec_xyz(-0.5134,0,0);
			walls.hole[1].pos=vmath.vec_xyz(-0.5959,0,0);
			walls.hole[1].r=HOLE2_R;


			walls.hole[2].aim=vmath.vec_xyz(0.5134,1.0468,0);
			walls.hole[2].pos=vmath.vec_xyz(0.5616842712489238,1.0950842712489237,0);
			walls.hole[2].r=HOLE1_R;

			walls.hole[3].aim=vmath.vec_xyz(-0.5134,1.0468,0);
			walls.hole[3].pos=vmath.vec_xyz(-0.5616842712489238,1.0950842712489237,0);
			walls.hole[3].r=HOLE1_R;

			walls.hole[4].aim=vmath.vec_xyz(-0.5134,-1.0868,0);
			walls.hole[4].pos=vmath.vec_xyz(-0.5616842712489238,-1.0950842712489237,0);
			walls.hole[4].r=HOLE1_R;

			walls.hole[5].aim=vmath.vec_xyz(0.5134,-1.0468,0);
			walls.hole[5].pos=vmath.vec_xyz(0.5616842712489238,-1.0950842712489237,0);
			walls.hole[5].r=HOLE1_R;

			
			
			// The cushion responses read only these statics, so changing border 0's values after
			// this point has no effect until create_6hole_walls runs again.
			CUSHION_LOSS_O0 = walls.border[0].loss0;
			CUSHION_MAX_LOSS = walls.border[0].loss_max;
			CUSHION_LOSS_WSPEED = walls.border[0].loss_wspeed;
			MU_BANDE = walls.border[0].mu;
		}

		private static bool[] balldown = new bool[16];

		/// <summary>
		/// Moves every ball in play and not in a pocket by v·dt and turns its b vectors about w by
		/// |w|·dt. A negative dt moves and turns backwards, which the collision rewind depends on.
		/// </summary>
		private static void proceed_dt_only(BallsType balls, double dt)
		{
			myVec b1, b2, b3;
			myVec deltar = new myVec();

			for(int i=0; i<balls.nr; i++){
				if(balls.ball[i].in_game == 1 && balls.ball[i].in_hole == 0){
					deltar = vmath.vec_scale(balls.ball[i].v, dt);
					balls.ball[i].r = vmath.vec_add(balls.ball[i].r, deltar);
					// Turning by an angle of magnitude 1e-30 or less is skipped, so resting balls
					// are not normalised or rotated for nothing.
					double scalar = vmath.vec_abs(balls.ball[i].w) * dt;
					if (Math.Abs(scalar) > 1.0e-30) {
						vmath.rot_ax(balls.ball[i].w, balls.ball[i].b, 3, scalar);
					}
				}
			}
		}

		/// <summary>
		/// Moves all balls by dt, then looks back for the earliest contact that happened inside the
		/// step, rewinds everyone to it, resolves it and recurses on the time left. Each recursion
		/// level handles one contact, so several contacts in one step become a chain of shorter
		/// sub-steps.
		/// </summary>
		private static void proceed_dt_euler(BallsType balls, BordersType borders, double dt, int depth)
		{
			double test, t = 0;
			int i, j;
			int colltype = COLLTYPE_NONE;
			int id1 = -1;
			int id2 = -1;

			// Only the top level marks in_fov; deeper levels reuse the marks. Every ball first
			// gets -1, and balls in play that could reach the cushion zone get 1, so cushion tests
			// are limited to them.
			if (depth == 0) {
				
					for (i = 0; i < 16; i++) {
						balls.ball[i].in_fov = -1;
						if (balls.ball[i].in_game == 1) {
							
								
								// The box is widened by 8.5·dt each way: with dt = 0.001 a ball at
								// x = 0.492 gives rmaxx = 0.5005 > 0.4991 and is marked.
								double rmaxx = balls.ball[i].r.x + 8.5 * dt;
								double rminx = balls.ball[i].r.x - 8.5 * dt;
								
								double rmaxy = balls.ball[i].r.y + 8.5 * dt;
								double rminy = balls.ball[i].r.y - 8.5 * dt;
								
								if(rminx < -0.4991 || rmaxx > 0.4991 || rminy < -1.0325 || rmaxy > 1.0325){
									balls.ball[i].in_fov = 1;
								}
							}
					}
				
			}

			//kiem tra banh chay dung banh a
			
			for (int i1 = 0; i1 < 16; i1++) {
				// Balls near the cushions are clamped back onto the playing area before moving, so
				// a penetration left from the previous step does not grow.
				if (balls.ball[i1].in_game == 1 && balls.ball[i1].in_fov == 1) {
					kiemtrabongraban(balls.ball[i1], i1);
				}
			}
			
			// After the move, t starts at 0 and only times between -dt and 0 are accepted, so the
			// smallest accepted value is the earliest contact within the step.
			proceed_dt_only(balls, dt);
			for (i = 0; i < balls.nr; i++) {
				if (balls.ball[i].in_game == 1 && balls.ball[i].in_hole == 0) {
					if (vmath.vec_abs(balls.ball[i].v) != 0 || vmath.vec_abs(balls.ball[i].w) != 0) {
						if (balls.ball[i].in_fov == 1) {
							// Only marked balls are tested against the thirty table borders, which
							// keeps the test count low when all balls are mid-table.
							for (j = 0; j < borders.nr; j++) {
								test = calc_wall_collision_time(balls.ball[i], borders.border[j]);
								// wall_dv_pos at the rewound position rejects a ball already
								// leaving the border, so a ball that has just bounced is not
								// struck again by the same border.
								if (test < t && test > -dt && !wall_dv_pos(balls.ball[i], borders.border[j], -dt)) {
									t = test;
									colltype = COLLTYPE_WALL;
									id1 = j;
									id2 = i;
								}
							}
						}
						// A moving ball i is paired with every later ball in play, and with any
						// earlier ball that is fully at rest. The at-rest ball never takes the
						// outer role, so without the second clause contacts with resting balls of
						// lower index would be missed.
						for (j = 0; j < balls.nr; j++) {
							if ((j > i && balls.ball[j].in_game == 1 && balls.ball[j].in_hole == 0) ||
							(j != i && balls.ball[j].in_hole == 0 && balls.ball[j].in_game == 1 &&
							vmath.vec_abs(balls.ball[j].v) == 0 && vmath.vec_abs(balls.ball[j].w) == 0)) {
								test = calc_ball_collision_time(balls.ball[i], balls.ball[j]);
								// ball_dv_pos rejects a pair that is separating at the rewound
								// positions, so two balls just pushed apart are not resolved
								// twice.
								if (test < t && test > -dt && !ball_dv_pos(balls.ball[j], balls.ball[i], -dt)) {
									t = test;
									colltype = COLLTYPE_BALL;
									id1 = j;
									id2 = i;
								}
							}
						}
					}
				}
			}
			
			// t is negative: stepping by t rewinds every ball to the contact moment, and the
			// recursive call advances by -t, the time remaining. For example, dt = 0.01 with
			// contact at t = -0.004 rewinds 4 ms, resolves, then steps 4 ms with a fresh search.
			switch (colltype) {
				case COLLTYPE_WALL:
					proceed_dt_only(balls, t);
					
					ball_wall_interaction(balls.ball[id2], borders.border[id1], id1);
					bool cotontai =false;
					// Each ball is listed in biw at most once per shot, and the list is capped at
					// 16 entries.
					if(numberballinwall < 16){
						for (i = 0; i < numberballinwall; i++) {
							if (id2 == biw[i]) {
								cotontai = true;
							}
						}
						if (!cotontai) {
							biw[numberballinwall] = id2;
							numberballinwall++;
						}
					}
					proceed_dt_euler(balls, borders, -t, depth + 1);
					break;
				case COLLTYPE_BALL:
					proceed_dt_only(balls, t);
					ball_ball_interaction(balls.ball[id1], balls.ball[id2]);
					proceed_dt_euler(balls, borders, -t, depth + 1);
					break;						
			}
		}

		/// <summary>
		/// Single-ball version of proceed_dt_only for a ball inside a pocket, used so pocketed
		/// balls move without ball-ball tests.
		/// </summary>
		private static void proceed_dt_only_inhole(BallType ballinhole, double dt) {
			myVec deltar = new myVec();
			deltar = vmath.vec_scale(ballinhole.v, dt);
			ballinhole.r = vmath.vec_add(ballinhole.r, deltar);
			double scalar = vmath.vec_abs(ballinhole.w) * dt;
			if (Math.Abs(scalar) > 1.0e-30) {
				vmath.rot_ax(ballinhole.w, ballinhole.b, 3, scalar);
			}
		}

		/// <summary>
		/// Same rewind-resolve-recurse scheme as proceed_dt_euler, but for one pocketed ball
		/// against only the ten borders of its own enclosure.
		/// </summary>
		private static void proceed_dt_euler_inhole(BallType ballinhole, BordersType[] outborders, double dt, int depth) {
			double test, t = 0;
			int j;
			int colltype = COLLTYPE_NONE;
			int id1 = -1;

			proceed_dt_only_inhole(ballinhole, dt);
			// in_hole selects the enclosure, so it must be 1 to 6 here; proceed_dt calls this only
			// for balls with a non-zero in_hole.
			for (j = 0; j < outborders[ballinhole.in_hole].nr; j++) {
				test = calc_wall_collision_time(ballinhole, outborders[ballinhole.in_hole].border[j]);
				if (test < t && test > -dt && !Convert.ToBoolean(wall_dv_pos(ballinhole, outborders[ballinhole.in_hole].border[j], -dt))) {
					t = test;
					colltype = COLLTYPE_OUTWALL;
					id1 = j;
				}
			}

			if (colltype != COLLTYPE_OUTWALL) {
				
			} else {
				proceed_dt_only_inhole(ballinhole, t);
				ball_outwall_interaction(ballinhole, outborders[ballinhole.in_hole].border[id1], id1);
				// A hit on panel 4, the mouth, jumps the ball's counter to 40; proceed_dt then
				// increments it and finishes the pocketing on this same call. An earlier counter
				// of 40 or more is left alone.
				if (id1 == 4 && ballinhole.outwall < 40) {
					ballinhole.outwall = 40;
				}
				// Marks that the ball has struck its enclosure, which turns on the luckeo nudges
				// in proceed_dt.
				ballinhole.outwallfirstcollision = true;
				proceed_dt_euler_inhole(ballinhole, outborders, -t, depth + 1);
			}
		}

		/// <summary>
		/// These limits sit about 1e-6 inside the cushion ends: yra1 just below 0.98901825, yra2
		/// and yra3 just inside ±HOLE2_WH, and xra1 and xra2 just inside ±0.45561825. Clamping
		/// therefore applies only alongside straight cushions and never across a pocket mouth.
		/// </summary>
		private static readonly double yra1 = 0.9890172540654595;
		private static readonly double yra2 = 0.07023995000000001;
		private static readonly double yra3 = -0.07023995000000001;
		private static readonly double yra4 = -0.9890172540654595;
		
		private static readonly double xra1 = -0.45561725406545955;
		private static readonly double xra2 = 0.45561725406545955;
		
		/// <summary>
		/// meptren equals TABLE_L/4 − BALL_D/2 = 0.5334 − 0.03429 and mepto equals TABLE_W −
		/// BALL_D/2 = 1.0668 − 0.03429, the farthest a centre can be while touching a straight
		/// cushion.
		/// </summary>
		private static readonly double meptren = 0.49911;
		private static readonly double mepduoi = -0.49911;
		
		private static readonly double mepto = 1.03251;
		private static readonly double mepnho = -1.03251;
	
		/// <summary>
		/// Pulls a ball centre that has passed the touching line of a straight cushion back onto
		/// it, 1e-6 inside. Balls beside a pocket mouth are untouched. A clamp after the first
		/// ball-ball contact also sets ballfirstcontactinwall.
		/// </summary>
		public static void kiemtrabongraban(BallType ball, int i) {
			if (ball.r.x > xra1 && ball.r.x < xra2) {
				if (ball.r.y > mepto) {
					ball.r.y = 1.0325090000000001;
					if (ball0firsttouch) {
						ballfirstcontactinwall = true;
					}
				} else if (ball.r.y < mepnho) {
					ball.r.y = -1.0325090000000001;
					if (ball0firsttouch) {
						ballfirstcontactinwall = true;
					}
				}
			} else if (ball.r.y > yra2 && ball.r.y < yra1) {
				if (ball.r.x > meptren) {
					ball.r.x = 0.499109;
					if (ball0firsttouch) {
						ballfirstcontactinwall = true;
					}
				} else if (ball.r.x < mepduoi) {
					ball.r.x = -0.499109;
					if (ball0firsttouch) {
						ballfirstcontactinwall = true;
					}
				}
			} else if (ball.r.y > yra4 && ball.r.y < yra3) {
				if (ball.r.x > meptren) {
					ball.r.x = 0.499109;
					if (ball0firsttouch) {
						ballfirstcontactinwall = true;
					}
				} else if (ball.r.x < mepduoi) {
					ball.r.x = -0.499109;
					if (ball0firsttouch) {
						ballfirstcontactinwall = true;
					}
				}
			}
		}
	
		/// <summary>
		/// One frame of simulation. The order is: contacts and motion, pocketed-ball motion,
		/// friction and stopping, off-table removal, pocket entry and finishing, and overlap
		/// cleanup once everything is still. It returns 1 if any ball in play had non-zero v or w
		/// when the friction pass reached it, and 0 otherwise.
		/// </summary>
		public static int proceed_dt(BallsType balls, BordersType borders, BordersType[] outborders, double dt) {
			int allstop = 0;
			int inhole, j;
			int allstill = 0;
			int anybodymoving = 0;

			// The top-level call starts at depth 0, which refreshes the in_fov marks.
			proceed_dt_euler(balls, borders, dt, 0);

			for (j = 0; j < balls.nr; j++) {
				if (balls.ball[j].in_game == 1 && balls.ball[j].in_hole != 0) {
					proceed_dt_euler_inhole(balls.ball[j], outborders, dt, 0);
				}
			}
	
			for (j = 0; j < balls.nr; j++) {
				// This loop also covers balls inside pockets, since it checks only in_game; they
				// get friction like any other ball.
				if (Convert.ToBoolean(balls.ball[j].in_game)) {
					// Moving is judged after the collision step but before friction, so a ball
					// stopped by friction in this frame still counts as moving this time.
					if (vmath.vec_abs(balls.ball[j].v) != 0 || vmath.vec_abs(balls.ball[j].w) != 0) {
						anybodymoving = 1;
					}

					kiemtrabongraban(balls.ball[j], j);
	
					myVec acc = vmath.vec_xyz(0, 0, 0);
					myVec ws;
					myVec angular;
					// vs is the speed of the contact point with the cloth from spin alone, so
					// vtotal is the slip velocity there; zero slip means pure rolling.
					myVec vs = perimeter_speed(balls.ball[j]);
					myVec vtotal = vmath.vec_add(vs, balls.ball[j].v);


					// Only balls at or below the cloth level get friction; balls with z above 0
					// keep v and w unchanged.
					if (balls.ball[j].r.z <= 0) {
						if (vmath.vec_abs(vtotal) > 0.01) {
							// Sliding: the slowdown is 9.81 × 0.2 = 1.962 m/s² against the slip,
							// so at dt = 0.01 the speed falls by about 0.0196 per step.
							myVec tacng = vmath.vec_scale(vmath.vec_unit(vtotal), -GRAVITY * MU_SLIDE);
							acc = vmath.vec_add(acc, tacng);
							myVec mtacng = vmath.vec_scale(vmath.vec_cross(tacng, vmath.vec_xyz(0, 0, -balls.ball[j].d / 2.0)), balls.ball[j].m);
							angular = vmath.vec_scale(mtacng, -1 / balls.ball[j].I);
							balls.ball[j].w = vmath.vec_add(balls.ball[j].w, vmath.vec_scale(angular, dt));
							balls.ball[j].v = vmath.vec_add(balls.ball[j].v, vmath.vec_scale(acc, dt));
							myVec newvs = perimeter_speed(balls.ball[j]);
							myVec newvt = vmath.vec_add(newvs, balls.ball[j].v);
							
							// They opposite direction
							double mul1 = vmath.vec_mul(vtotal, vmath.vec_diff(vtotal, newvt));
							double mul2 = vmath.vec_mul(newvt, vmath.vec_diff(vtotal, newvt));
							// mul1 and mul2 (dot products of old and new slip with their
							// difference) have opposite signs when the slip passed its minimum
							// during this step. If that minimum also came within 0.01 of zero, v
							// is set to the rolling value w × (0,0,d/2) instead of letting
							// friction overshoot.
							if(vmath.vec_ndist(vmath.vec_null(), vtotal, newvt) <= 0.01 && ((mul1 > 0 && mul2 < 0) || (mul2 > 0 && mul1 < 0))){
								balls.ball[j].v = vmath.vec_cross(balls.ball[j].w , vmath.vec_xyz(0, 0, balls.ball[j].d / 2.0));
							}
							
							// A ball with |w| under OMEGA_MIN and |v| under 0.01 is stopped
							// completely, so slow drift does not keep the table in motion forever.
							if (vmath.vec_abs(balls.ball[j].w) < OMEGA_MIN && vmath.vec_abs(balls.ball[j].v) < 0.01) {
								balls.ball[j].v = vmath.vec_xyz(0, 0, 0);
								balls.ball[j].w = vmath.vec_xyz(0, 0, 0);
							}
						} else {
							// Rolling: v is rebuilt from w afterwards, so only w is integrated
							// here.
							angular = vmath.vec_xyz(0, 0, 0);
							// z spin above OMEGA_MIN decays by a constant torque
							// MU_SLIDE·m·g·SPOT_R, about 0.0048 N·m, against its sign.
							if (Math.Abs(vmath.vec_mul(vmath.vec_xyz(0, 0, 1), balls.ball[j].w)) > OMEGA_MIN) {
								angular = vmath.vec_add(angular, vmath.vec_scale(vmath.vec_unit(vmath.vec_xyz(0, 0, balls.ball[j].w.z)), MU_SLIDE * balls.ball[j].m * GRAVITY * SPOT_R));
							}
	
							// The rolling-resistance arm is MU_ROLL·I/(m·d) ≈ 0.04 × 9.59e-5 /
							// (0.204 × 0.06858) ≈ 2.7e-4, and the torque (0,0,m·g·arm) × unit(v)
							// opposes the rolling spin.
							double r = MU_ROLL * balls.ball[j].I / balls.ball[j].m / balls.ball[j].d;
							myVec asd = vmath.vec_cross(vmath.vec_xyz(0, 0 , balls.ball[j].m * GRAVITY * r), vmath.vec_unit(balls.ball[j].v));
							myVec a = vmath.vec_add(angular, asd);
							angular = vmath.vec_scale(a, -1 / balls.ball[j].I);
							// mywaccel keeps each ball's previous rolling angular acceleration.
							// When it has changed by less than 1e-5, the acceleration is scaled by
							// 0.99 and the z spin is cut to a tenth after the update.
							double accx = vmath.vec_abs(vmath.vec_diff(angular, mywaccel[j]));
							chaydunglen = false;
							if(accx < 0.00001){
								angular = vmath.vec_scale(angular, 0.99);
								chaydunglen = true;
								mywaccel[j] = angular;
							}else{
								mywaccel[j] = angular;
							} 
							if(chaydunglen){
							balls.ball[j].w = vmath.vec_add(balls.ball[j].w, vmath.vec_scale(angular, dt));
								balls.ball[j].w.z = balls.ball[j].w.z/10;
							}else{
							balls.ball[j].w = vmath.vec_add(balls.ball[j].w, vmath.vec_scale(angular, dt));
							}
							// Enforces pure rolling: v is set so the contact point has zero speed.
							balls.ball[j].v = vmath.vec_cross(balls.ball[j].w, vmath.vec_xyz(0, 0, balls.ball[j].d / 2.0));
							// For w = (0.2,0,0) the rolling v has length 0.2 × 0.03429 ≈ 0.0069,
							// so both limits are met and the ball stops.
							if (vmath.vec_abs(balls.ball[j].w) < OMEGA_MIN && vmath.vec_abs(balls.ball[j].v) < 0.01) {
								balls.ball[j].v = vmath.vec_xyz(0, 0, 0);
								balls.ball[j].w = vmath.vec_xyz(0, 0, 0);
							}
						}
					} 
				}
			}

			// Runs before pocket entry, so a ball that ends inside a hole circle is left for the
			// entry code below, while balls outside every hole that are too low or too far out are
			// removed here.
			remove_balls_from_game(balls, borders);

			// Pocket entry: a ball in play whose centre lies within a hole radius gets that hole's
			// in_hole value and a reset pocket counter, and its speed is set into a fixed range so
			// the pocket run looks the same at any entry speed.
			for (j = 0; j < balls.nr; j++) {
				if (balls.ball[j].in_hole == 0) {
					if ((inhole = ball_in_hole(balls.ball[j], borders)) != 0) {
						balls.ball[j].in_hole = inhole;
						balls.ball[j].outwall = 0;
						balls.ball[j].outwallfirstcollision = false;

						// Side pockets get an extra unit push on v and w along their own side of x
						// (+x for in_hole 1, -x for 2), deeper into the pocket.
						if (inhole == 1) {
							myVec temp = new myVec(1, 0, 0);
							balls.ball[j].v = vmath.vec_add(balls.ball[j].v, temp);
							balls.ball[j].w = vmath.vec_add(balls.ball[j].w, temp);
						} else if (inhole == 2) {
							myVec temp = new myVec(-1, 0, 0);
							balls.ball[j].v = vmath.vec_add(balls.ball[j].v, temp);
							balls.ball[j].w = vmath.vec_add(balls.ball[j].w, temp);
						}
						
						// |v| is clamped to 0.75..1.0 with w scaled by the same factor, then v is
						// doubled and w quadrupled. For example, entry at 0.3 gives a factor of
						// 2.5, so 0.75, then a final speed of 1.5.
						if (vmath.vec_abs(balls.ball[j].v) < 0.75) {
							double gia = 0.75 / vmath.vec_abs(balls.ball[j].v);
							balls.ball[j].v = vmath.vec_scale(balls.ball[j].v, gia);
							balls.ball[j].w = vmath.vec_scale(balls.ball[j].w, gia);
						} else if (vmath.vec_abs(balls.ball[j].v) > 1.0) {
							double gia2 = 1.0 / vmath.vec_abs(balls.ball[j].v);
							balls.ball[j].v = vmath.vec_scale(balls.ball[j].v, gia2);
							balls.ball[j].w = vmath.vec_scale(balls.ball[j].w, gia2);
						}
						balls.ball[j].w = vmath.vec_scale(balls.ball[j].w, 4);
						balls.ball[j].v = vmath.vec_scale(balls.ball[j].v, 2);
						
						// Pocket sound volume 0.8·|v|/9; after the clamp |v| is 1.5 to 2.0, giving
						// about 0.13 to 0.18, always above the 0.02 cut-off.
						float vol =(float) (vmath.vec_abs(balls.ball[j].v));
						MainListAudio.volume = (float) ((0.8 *  vol) / 9.0);
						if (MainListAudio.volume > 0.02) {
							MainListAudio.numsound.Add(4);
						}
					}
				}
				// Every frame in a pocket adds 1 to outwall; the pocketing finishes at 40 frames
				// or sooner after a hit on the mouth panel.
				if((inhole = balls.ball[j].in_hole)!=0){
					balls.ball[j].outwall++;
					// After the ball's first enclosure hit and before frame 40, the pocket's
					// luckeo vector is added to v and w each frame, pushing the ball back toward
					// the mouth panel.
					if(balls.ball[j].outwall<40 && balls.ball[j].outwallfirstcollision){
						myVec vectest = luckeo[balls.ball[j].in_hole];
						balls.ball[j].v = vmath.vec_add(balls.ball[j].v, vectest);
						balls.ball[j].w = vmath.vec_add(balls.ball[j].w, vectest);
					}
					else if(balls.ball[j].outwall>=40){
						if(j == 0)
							ball0inhole = true;
						else{
							int numholeinto = -1;
							double mindist = 1000;
							// numholeinto is the nearest hole index plus one, so 1 and 2 are the
							// side holes at +x and -x.
							for(int i=0; i<6; i++){
								if(vmath.vec_abs(vmath.vec_diff(borders.hole[i].pos, balls.ball[j].r)) < mindist){
									mindist = vmath.vec_abs(vmath.vec_diff(borders.hole[i].pos, balls.ball[j].r));
									numholeinto = i+1;
								}
							}
							if(numholeinto == 2){
								ballinupmiddlehole++;
								
								if(j == 14){
									ball14inmiddlehole++;
								}
								if(j == 15)
								{
									ball15inmiddlehole++;
								}
								
							}else if(numholeinto == 1){
								ballindownmiddlehole++;
								if(j == 14)
								{
									ball14inmiddlehole++;
								}
								if(j == 15)
								{
								ball15inmiddlehole++;
								}
							}
							newballinhole=true;
							// The test is true for any count, so every finished ball is recorded
							// unless its number is already in bih.
							if (numberballinhole == 0 || numberballinhole > 0) {
								bool cotoncai = false;
								for (int i = 0; i < numberballinhole; i++) {
									if (j == bih[i]) {
										cotoncai = true;
										break;
									}
								}
								if (!cotoncai) {
									bih[numberballinhole] = j;
									bah[numberballinhole] = inhole;
									balls.ball[j].lobivuavao = inhole;
									numberballinhole++;
								}
							}
						}
						// Ball 0 also has its pocket counter and hit flag reset here, while other
						// balls get in_fov 1, which keeps kiemtravitri counting them.
						if(j != 0){
							balls.ball[j].in_hole = 0;
							balls.ball[j].in_game = 0;
							balls.ball[j].in_fov = 1;
							balls.ball[j].v = vmath.vec_xyz(0,0,0);
							balls.ball[j].w = vmath.vec_xyz(0,0,0);
						}else{
							balls.ball[j].in_hole = 0;
							balls.ball[j].in_game = 0;
							balls.ball[j].outwall = 0;
							balls.ball[j].outwallfirstcollision = false;
							balls.ball[j].v = vmath.vec_xyz(0,0,0);
							balls.ball[j].w = vmath.vec_xyz(0,0,0);
						}

						// The count includes the ball just removed, so the first ball out takes
						// slot 83; ball 0 is parked in the row too.
						int numballinroll = 0;
						for (int i = 0; i < balls.nr; i++) {
							if (balls.ball[i].in_game == 0)
								numballinroll++;
						}
						setposinroll(j, numballinroll);
					}
				}
			}
	
			// Overlap cleanup runs only on a frame where nothing moved, so it never shifts balls
			// mid-shot.
			if (anybodymoving == 0) {
				kiemtrabonglongnhau();
			}
	
			return anybodymoving;
		}

		/// <summary>
		/// Compares the angle between two vectors with 1.57 rad. Perpendicular vectors give acos(0)
		/// ≈ 1.5708 and return false, so the result is true only when the angle is strictly acute.
		/// </summary>
		private static bool getvaoralo(myVec v1, myVec v2) {
			v1 = vmath.vec_unit(v1);
			v2 = vmath.vec_unit(v2);
			double tichvohuong = vmath.vec_mul(v1, v2);
			double goc = Math.Acos(tichvohuong);
			if (goc < 1.57)
				return true;
			return false;
		}
		
		/// <summary>
		/// Separates balls left overlapping at rest. For an overlapping pair it first tries moving
		/// ball i, then ball j, along their line to 1.5, 2, 2.5 or 3 diameters from the other,
		/// keeping the first position ktln allows. If none works, ball i goes to the first free
		/// spot on the x axis. Once one move succeeds, tatcadeudung stays true, so at most one pair
		/// is moved per call.
		/// </summary>
		public static void kiemtrabonglongnhau() {
			double x1, x2, y1, y2, di, xx, yy, d, kc, dx, dy;			
			bool tatcadeudung = false;

			for (int i = 0; i < 15; i++) {
				if (balls.ball[i].in_game == 0)
					continue;
				for (int j = i + 1; j < 16; j++) {
					if (balls.ball[j].in_game == 0)
						continue;

					dx = balls.ball[j].r.x - balls.ball[i].r.x;
					dy = balls.ball[j].r.y - balls.ball[i].r.y;
					kc = Math.Sqrt(dx * dx + dy * dy);
					// Centres 0.06858 or closer count as overlapping; touching balls at exactly
					// one diameter also qualify.
					if (kc <= BALL_D) {
						if (!tatcadeudung) {
							x1 = balls.ball[i].r.x;
							y1 = balls.ball[i].r.y;
							for (int k = 3; k < 7; k++) {
								// Ball i is placed at x_j − (k/2)·BALL_D·(dx, dy)/kc, k/2
								// diameters from j on its own side. For kc = 0.06 and k = 3 it
								// moves out to 0.1029 from j.
								xx = (k / 2.0) * BALL_D * dx / kc;
								yy = (k / 2.0) * BALL_D * dy / kc;
								xx -= dx;
								yy -= dy;
								balls.ball[i].r.x = x1 - xx;
								balls.ball[i].r.y = y1 - yy;
								if (!ktln(balls.ball[i], i)) {
									tatcadeudung = true;
									break;
								}
								balls.ball[i].r.x = x1;
								balls.ball[i].r.y = y1;
							}
						}

						if (!tatcadeudung) {
							x2 = balls.ball[j].r.x;
							y2 = balls.ball[j].r.y;
							for (int k = 3; k < 7; k++) {
								xx = (k / 2.0) * BALL_D * dx / kc;
								yy = (k / 2.0) * BALL_D * dy / kc;
								xx -= dx;
								yy -= dy;
								balls.ball[j].r.x = x2 + xx;
								balls.ball[j].r.y = y2 + yy;
								if (!ktln(balls.ball[j], j)) {
									tatcadeudung = true;
									break;
								}
								balls.ball[j].r.x = x2;
								balls.ball[j].r.y = y2;
							}
						}

						// If no move along the line is free, ball i is tried at (0,0), then x =
						// 0.1 to 0.4 in 0.05 steps; if all are taken it stays at (0.4,0)
						// regardless.
						if (!tatcadeudung) {
							balls.ball[i].r = vmath.vec_xyz(0, 0, 0);
							if (kiemtravitri(balls, balls.ball[i], i) == false) {
								balls.ball[i].r = vmath.vec_xyz(0.1, 0, 0);
								if (kiemtravitri(balls, balls.ball[i], i) == false) {
									balls.ball[i].r = vmath.vec_xyz(0.15, 0, 0);
									if (kiemtravitri(balls, balls.ball[i], i) == false) {
										balls.ball[i].r = vmath.vec_xyz(0.2, 0, 0);
										if (kiemtravitri(balls, balls.ball[i], i) == false) {
											balls.ball[i].r = vmath.vec_xyz(0.25, 0, 0);
											if (kiemtravitri(balls, balls.ball[i], i) == false) {
												balls.ball[i].r = vmath.vec_xyz(0.3, 0, 0);
												if (kiemtravitri(balls, balls.ball[i], i) == false) {
													balls.ball[i].r = vmath.vec_xyz(0.35, 0, 0);
													if (kiemtravitri(balls, balls.ball[i], i) == false) {
														balls.ball[i].r = vmath.vec_xyz(0.4, 0, 0);
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true when the position is blocked, that is the centre is on or past the touching
		/// line of a straight cushion or within one diameter of another ball in play, and false
		/// when the ball may stay there.
		/// </summary>
		public static bool ktln(BallType ball, int bid) {
			if (ball.r.x >= meptren || ball.r.x <= mepduoi) {
				return true;
			}
			if (ball.r.y >= mepto || ball.r.y <= mepnho) {
				return true;
			}

			double dx, dy, kc;
			for (int i = 0; i < 16; i++) {
				if (bid == i)
					continue;
				if (balls.ball[i].in_game == 0)
					continue;
				dx =balls.ball[i].r.x - ball.r.x;
				dy =balls.ball[i].r.y - ball.r.y;
				kc = Math.Sqrt(dx * dx + dy * dy);
				if (kc <= BALL_D)
				{
					return true;
				}
			}
			return false;
		}
			
		/// <summary>
		/// Returns hole index + 1 for the first hole whose centre is closer than its radius to the
		/// ball centre, or 0 when none is; height is included in the distance.
		/// </summary>
		private static int ball_in_hole(BallType ball, BordersType borders) {
			for (int i = 0; i < borders.holenr; i++) {
				if (vmath.vec_abs(vmath.vec_diff(borders.hole[i].pos, ball.r)) < borders.hole[i].r) {
					return i + 1;
				}
			}
			return 0;
		}
	
		/// <summary>
		/// Takes off the table any ball in play and not in a pocket that is inside a hole circle,
		/// below z = -0.1, or past 1.05 times a cushion line. Ball 0 leaving by any route raises
		/// ball0inhole. Non-cue balls that left outside a hole are respotted, and ball 0 is taken
		/// out of play at the origin.
		/// </summary>
		private static void remove_balls_from_game(BallsType balls, BordersType borders) {
			for (int i = 0; i < balls.nr; i++) {
				if (balls.ball[i].in_game != 0 && balls.ball[i].in_hole == 0) {
					// The limits are 1.05 × TABLE_L/4 = 0.56007 and 1.05 × TABLE_W = 1.12014, five
					// per cent beyond the cushion lines.
					if (ball_in_hole(balls.ball[i], borders) != 0 
							|| balls.ball[i].r.z < -0.1
							|| Math.Abs(balls.ball[i].r.x) > 0.56007
							|| Math.Abs(balls.ball[i].r.y) > 1.12014) {
						if(i == 0){
							ball0inhole = true;
						}
						if (ball_in_hole(balls.ball[i], borders) == 0 && i != 0) {
						newballouttable = true;
							// bot skips a ball only when it matches the last entry, so repeats are
							// prevented only for the same ball on successive records.
							if (numberballouttable == 0 || i != bot[numberballouttable - 1]) {
								bot[numberballouttable] = i;
								numberballouttable++;
								
							}
							balls.ball[i].in_hole = 0;
							balls.ball[i].in_game = 0;
							balls.ball[i].in_fov = 1;
							balls.ball[i].v = vmath.vec_xyz(0, 0, 0);
							balls.ball[i].w = vmath.vec_xyz(0, 0, 0);
							balls.ball[i].r = vmath.vec_xyz(0, 0, 0);
							// Respot search: (0,0) first, then x = 0.1 to 0.4 in 0.05 steps,
							// keeping the first spot kiemtravitri finds clear; if none is clear,
							// the ball stays at (0.4,0).
							if (kiemtravitri(balls, balls.ball[i], i) == false) {
								balls.ball[i].r = vmath.vec_xyz(0.1, 0, 0);
								if (kiemtravitri(balls, balls.ball[i], i) == false) {
									balls.ball[i].r = vmath.vec_xyz(0.15, 0, 0);
									if (kiemtravitri(balls, balls.ball[i], i) == false) {
										balls.ball[i].r = vmath.vec_xyz(0.2, 0, 0);
										if (kiemtravitri(balls, balls.ball[i], i) == false) {
											balls.ball[i].r = vmath.vec_xyz(0.25, 0, 0);
											if (kiemtravitri(balls, balls.ball[i], i) == false) {
												balls.ball[i].r = vmath.vec_xyz(0.3, 0, 0);
												if (kiemtravitri(balls, balls.ball[i], i) == false) {
													balls.ball[i].r = vmath.vec_xyz(0.35, 0, 0);
													if (kiemtravitri(balls, balls.ball[i], i) == false) {
														balls.ball[i].r = vmath.vec_xyz(0.4, 0, 0);
													}
												}
											}
										}
									}
								}
							}
						} else if (i == 0 && ball_in_hole(balls.ball[0], borders) == 0) {
							// The cue ball off the table leaves play at the origin with its pocket
							// counter cleared; placing it again is left to the caller.
							balls.ball[i].in_hole = 0;
							balls.ball[i].in_game = 0;
							balls.ball[i].outwall = 0;
							balls.ball[i].outwallfirstcollision = false;
							balls.ball[i].v = vmath.vec_xyz(0, 0, 0);
							balls.ball[i].w = vmath.vec_xyz(0, 0, 0);
							balls.ball[i].r = vmath.vec_xyz(0, 0, 0);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Returns true when no other ball that is in play, or has a non-zero in_fov, lies within
		/// one diameter of the given ball. Parked and respotted balls keep in_fov non-zero, so they
		/// also count.
		/// </summary>
		private static bool kiemtravitri(BallsType balls, BallType ball, int index) {
			for (int i = 0; i < 16; i++) {
				if ((i != index && myProgram.balls.ball[i].in_game != 0) || (i != index && myProgram.balls.ball[i].in_fov != 0)) {
					double kc = vmath.vec_abs(vmath.vec_diff(ball.r, myProgram.balls.ball[i].r));
					if (kc <= BALL_D)
						return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Returns the time, relative to now, at which the ball surface last touched or will touch
		/// the border, negative for the past. A ball whose centre is outside the border's face or
		/// segment gets 1e20, which the caller never accepts.
		/// </summary>
		private static double calc_wall_collision_time(BallType ball, BorderType wall) {
			double dist1 = 0;
			double dist2 = 0;
			double normspeed = 0;
			double a, b, c, s1, s2, xx;
		
			myVec dv = new myVec();
			myVec dr = new myVec();
			myVec l = new myVec();
			
			double time = 0;
			
			switch (wall.pnr) {
			// Plane: time = -(signed gap)/(normal speed). For example, a centre 0.005 past the
			// touching distance moving at -2 along n gives -(-0.005)/(-2) = -0.0025, a contact 2.5
			// ms ago.
			case 3: 
				dr = vmath.vec_diff(ball.r, wall.r1);
				dist1 = vmath.vec_mul(dr, wall.n) - ball.d / 2.0;
				dist2 = vmath.vec_mul(ball.v, wall.n);
				
				time = -dist1 / dist2;
				break;
			case 2:
				// Segment: with the parts along the edge removed, it solves |dr + l·s|² = (d/2)²,
				// that is s² + 2a·s + b = 0, and the smaller root s = -a − √(a² − b) is the first
				// touch.
				dv = vmath.vec_diff(wall.r2, wall.r1);
				dr = vmath.vec_diff(ball.r, wall.r1);
				dr = vmath.vec_diff(dr, vmath.vec_proj(dr, dv));
				l = ball.v;
				l = vmath.vec_diff(l, vmath.vec_proj(l, dv));
				
				a = vmath.vec_mul(l, dr) / vmath.vec_abssq(l);
				b = (vmath.vec_abssq(dr) - ((ball.d*ball.d)/ 4.0)) / vmath.vec_abssq(l);
				// No real root means the ball's path misses the edge, so both roots become the 1e5
				// sentinel.
				if ((a*a) > b) {
					s1 = -a + Math.Sqrt(Math.Abs(((a*a)-b)));
					s2 = -a - Math.Sqrt(Math.Abs(((a*a)-b)));
				} else {
					s1 = SQRTM1;
					s2 = SQRTM1;
				}
				time = (s1 < s2 ? s1 : s2);
				break;
			case 1:
				dr = vmath.vec_diff(ball.r, wall.r1);
				a = vmath.vec_mul(ball.v, dr) / vmath.vec_abssq(ball.v);
				b = (vmath.vec_abssq(dr) - ((ball.d*ball.d)/ 4.0)) / vmath.vec_abssq(l);
				
				if ((a*a) > b) {
					s1 = -a + Math.Sqrt(Math.Abs(((a*a)-b)));
					s2 = -a - Math.Sqrt(Math.Abs(((a*a)-b)));
				} else {
					s1 = SQRTM1;
					s2 = SQRTM1;
				}
				time = (s1 < s2 ? s1 : s2);
				break;
			}
			// The range test uses the ball's current centre, so a contact found by the quadratic
			// still counts only while the centre is over the border.
			if (!Convert.ToBoolean(inrange_advborder(ball, wall))) {
				time =  1e+20;
			}
			return time;
		}
		
		/// <summary>
		/// Returns 1 when the ball centre lies over the border. For a triangle that means on the
		/// inner side of all three edge planes; for a segment it means the centre's projection lies
		/// from r1 inclusive to r2 exclusive. Other types always return 1.
		/// </summary>
		private static int inrange_advborder(BallType b, BorderType w) {
			if (w.pnr == 3) {
				myVec v1 = vmath.vec_diff(w.r2, w.r1);
				myVec v2 = vmath.vec_diff(w.r3, w.r2);
				myVec v3 = vmath.vec_diff(w.r1, w.r3);
				myVec vnormal = vmath.vec_unit(vmath.vec_cross(v1, v2));
				// Each edge plane uses normal × edge as its inward normal, so a centre inside the
				// triangle's prism gives three non-negative distances.
				return Convert.ToInt16((plane_dist(b.r, w.r1, vmath.vec_unit(vmath.vec_cross(vnormal, v1))) >= 0 &&
					plane_dist(b.r, w.r2, vmath.vec_unit(vmath.vec_cross(vnormal, v2))) >= 0 &&
					plane_dist(b.r, w.r3, vmath.vec_unit(vmath.vec_cross(vnormal, v3))) >= 0));
			} else if (w.pnr == 2) {
				myVec dr = vmath.vec_diff(b.r, w.r1);
				myVec dlen = vmath.vec_diff(w.r2, w.r1);

				double abslen = vmath.vec_abs(dlen);
				double proj = vmath.vec_mul(dr, dlen) / abslen;
				return Convert.ToInt16(proj >= 0 && proj < abslen);
			} else if (w.pnr == 1) {
				return 1;
			}

			return 1;
		}
		
		/// <summary>
		/// Signed distance of r from the plane through rp with unit normal n, positive on the side
		/// n points to.
		/// </summary>
		private static double plane_dist(myVec r, myVec rp, myVec n) {
			return vmath.vec_mul(vmath.vec_diff(r, rp),  n);
		}
		
		/// <summary>
		/// True when the ball, after moving by dt, is moving away from the border. For a plane that
		/// is v·n &gt; 0, with n facing the cloth; for a segment or point it is v against the
		/// offset from the border.
		/// </summary>
		private static bool wall_dv_pos(BallType ball, BorderType wall, double dt) {
			switch (wall.pnr) {
				case 3: 
					return vmath.vec_mul(ball.v, wall.n) > 0;
				case 2:
					myVec v2 = vmath.vec_add(ball.r, vmath.vec_scale(ball.v, dt));
					return vmath.vec_mul(ball.v, vmath.vec_ncomp(vmath.vec_diff(v2, wall.r1), vmath.vec_diff(wall.r2, wall.r1))) > 0;
				case 1:
					v2 = vmath.vec_add(ball.r, vmath.vec_scale(ball.v, dt));
					return vmath.vec_mul(vmath.vec_diff(v2, wall.r1), ball.v) > 0;
			}
			return true;
		}

		/// <summary>
		/// Solves |dr + dv·s|² = d² for the time s of centre distance d, relative to now, and
		/// returns the smaller root. With no real root both roots are about 1e5 apart from -eq1. If
		/// dv is zero the divisions give NaN or infinity, which fail the caller's range
		/// comparisons.
		/// </summary>
		private static double calc_ball_collision_time(BallType b1, BallType b2) {
			double eq1, eq2, eq3, s1, s2, xx;

			myVec dv = vmath.vec_diff(b1.v, b2.v);
			myVec dr = vmath.vec_diff(b1.r, b2.r);
			eq3 = dv.x*dv.x + dv.y*dv.y + dv.z*dv.z;
			eq2 = dr.x*dr.x + dr.y*dr.y + dr.z*dr.z;
			xx = b1.d * b1.d;
			eq1 = (dv.x*dr.x + dv.y*dr.y + dv.z*dr.z) / eq3;
			eq2 = (eq2 - xx) / eq3;
			eq2 = eq1 * eq1 > eq2 ? Math.Sqrt(Math.Abs(eq1 * eq1 - eq2)) : SQRTM1;
			s1 = -eq1 + eq2;
			s2 = -eq1 - eq2;
			return s1 < s2 ? s1 : s2;
		}
		
		/// <summary>
		/// True when the two balls, both moved by dt, are separating: their relative offset dotted
		/// with their relative v is positive.
		/// </summary>
		private static bool ball_dv_pos(BallType b1, BallType b2, double dt) {
			myVec v1 = vmath.vec_add(b1.r, vmath.vec_scale(b1.v, dt));
			myVec v2 = vmath.vec_add(b2.r, vmath.vec_scale(b2.v, dt));
			return vmath.vec_mul(vmath.vec_diff(v2, v1), vmath.vec_diff( b2.v, b1.v)) > 0;
		}
		
		/// <summary>
		/// Cushion bounce for a table border: it queues the sound, updates the shot flags, reflects
		/// the normal part of v with a speed-dependent loss, applies cushion friction to v and w,
		/// then for straight cushions and jaw edges keeps the along-cushion part of v from
		/// reversing.
		/// </summary>
		private static void ball_wall_interaction(BallType ball, BorderType wall, int collnr) {
			myVec n = new myVec();
			myVec v1;
			myVec temp, temp2, n2, dv;
			myVec r2;
			double dist;
			myVec w1;

			// Volume is 4·|v|/9, so any impact above 0.045 m/s queues sound 6.
			float vol = (float) (vmath.vec_abs(ball.v));
			MainListAudio.volume = (float) ((4*  vol) / 9.0);
			ball.v.z = 0;
			if (MainListAudio.volume > 0.02) {
				MainListAudio.numsound.Add(6);
			}

			double temp3 = 0;
			if (ball0firsttouch){
				ballfirstcontactinwall = true;
			}
			
			
			// bivabang records the last straight cushion (0 to 5) a non-cue ball struck;
			// ball_ball_interaction sets it back to -1.
			if(ball.nr == 0 && !bongcaidavabang){
				bongcaidavabang = true;
			}
			
			if(collnr >= 0 && collnr <= 5 && ball.nr != 0){
				ball.bivabang = collnr;
			}
			
			// temp3 keeps the along-cushion part of v before the bounce: v.y for the x-facing
			// borders 0–3 and 6–13, and v.x for 4–5 and 14–17.
			if(collnr <= 3){
				temp3 = ball.v.y;
			}else if(collnr <= 5){
				temp3 = ball.v.x;
			}else if (collnr <= 13){
				temp3 = ball.v.y;
			}else if (collnr <= 17){
				temp3 = ball.v.x;
			}

			switch (wall.pnr) {
				case 3: 
					n = wall.n;
					break;
				case 2:
					dv = vmath.vec_diff(wall.r2, wall.r1);
					n = vmath.vec_diff(ball.r, wall.r1);
					n = vmath.vec_unit(vmath.vec_diff(n, vmath.vec_proj(n, dv)));
					break;
				case 1:
					n = vmath.vec_unit(vmath.vec_diff(ball.r, wall.r1));
					break;
			}
			
			if (wall.pnr == 3 || wall.pnr == 2 || wall.pnr == 1) {
				temp2 = vmath.vec_proj(ball.v, n);
				n2 = vmath.vec_diff(ball.v, temp2);
				// loss rises from 0.2 toward 0.5 with impact speed: at |v_n| = 2, loss = 0.2 +
				// 0.3·(1 − e^-0.5) ≈ 0.318, so the normal speed comes back scaled by √0.682 ≈
				// 0.826 to 1.65.
				double loss = CUSHION_LOSS_O0 + (CUSHION_MAX_LOSS - CUSHION_LOSS_O0) * (1.0-Math.Exp(-vmath.vec_abs(temp2) / CUSHION_LOSS_WSPEED));
				temp = vmath.vec_scale(temp2, -(1 + Math.Sqrt(Math.Abs(1.0 - loss))));
				ball.v = vmath.vec_add(ball.v, temp);
				// Friction impulse is MU_BANDE times the normal change, opposite to the slip of
				// the ball's point facing the cushion; v1 is the matching change of w from the
				// same impulse.
				temp = vmath.vec_scale(vmath.vec_unit(vmath.vec_add(perimeter_speed_normal(ball, n), n2)), -vmath.vec_abs(temp) * MU_BANDE);
				v1 = vmath.vec_cross(vmath.vec_scale(temp, ball.m / 2.0 / ball.I), vmath.vec_scale(n, ball.d));
				// If adding v1 would reverse the spin along v1's axis, v1 is cut to exactly cancel
				// that spin part, and the friction on v is rescaled through |Δv| = |Δw|·2I/(m·d)
				// to match.
				temp2 = vmath.vec_add(v1, vmath.vec_proj(ball.w, v1));
				if (vmath.vec_mul(temp2, ball.w) < 0) {
					v1 = vmath.vec_diff(v1, temp2);
					temp = vmath.vec_scale(vmath.vec_unit(temp), vmath.vec_abs(v1) * 2 * ball.I / ball.m / ball.d);
				}
				ball.w = vmath.vec_add(ball.w, v1);
				temp.z = 0;
				ball.v = vmath.vec_add(ball.v, temp);
				ball.v.z = 0;
				

				// On straight cushions, a sign change of the along-cushion part is undone, so
				// friction and spin can slow a ball along the cushion but not send it back.
				if(collnr <= 3){
					if(temp3 < 0 && ball.v.y > 0){
						ball.v.y = -ball.v.y;
					}else if (temp3 > 0 && ball.v.y < 0){
						ball.v.y = -ball.v.y;
					}
				}else if (collnr <= 5){
					if(temp3 < 0 && ball.v.x > 0){
						ball.v.x = -ball.v.x;
					}else if (temp3 > 0 && ball.v.x < 0){
						ball.v.x = -ball.v.x;
					}
				}else if(collnr <= 13 && ball.r.x > -TABLE_L/4 && ball.r.x < TABLE_L/4){
					if(collnr == 9){
						if(temp3 < 0 && ball.v.y > 0){
							ball.v.y = -ball.v.y;
						}
					}else if(collnr == 10){
						if(temp3 > 0 && ball.v.y < 0){
							ball.v.y = -ball.v.y;
						}
					}else if(collnr == 6){
						if(temp3 > 0 && ball.v.y < 0){
							ball.v.y = -ball.v.y;
						}
					}else if(collnr == 12){
						if(temp3 < 0 && ball.v.y > 0){
							ball.v.y = -ball.v.y;
						}
					}else if(collnr == 11){
						if(temp3 < 0 && ball.v.y > 0){
							ball.v.y = -ball.v.y;
						}
					}else if(collnr == 7){
						if(temp3 < 0 && ball.v.y > 0){
							ball.v.y = -ball.v.y;
						}
					}else if(collnr == 13){
						if(temp3 > 0 && ball.v.y < 0){
							ball.v.y = -ball.v.y;
						}
					}else if(collnr == 8){
						if(temp3 > 0 && ball.v.y < 0){
							ball.v.y = -ball.v.y;
						}
					}
				}else if (collnr <= 17 && ball.r.y > -TABLE_W && ball.r.y < TABLE_W){
					if(collnr == 14){
						if(temp3 > 0 && ball.v.x < 0){
							ball.v.x = -ball.v.x;
						}
					}else if(collnr == 15){
						if(temp3 < 0 && ball.v.x > 0){
							ball.v.x = -ball.v.x;
						}
					}else if (collnr == 16){
						if(temp3 > 0 && ball.v.x < 0){
							ball.v.x = -ball.v.x;
						}
					}else if(collnr == 17){
						if(temp3 < 0 && ball.v.x > 0){
							ball.v.x = -ball.v.x;
						}
					}
				}	
			}
		}
	
		/// <summary>
		/// Same bounce as ball_wall_interaction but for pocket enclosure walls, with no sound,
		/// flags or sign restoring.
		/// </summary>
		private static void ball_outwall_interaction(BallType ball, BorderType wall, int collnr) {
			myVec n = new myVec();
			myVec v1;
			myVec temp, temp2, n2, dv;
			myVec r2;
			double dist;
			myVec w1;

			ball.v.z = 0;
			switch (wall.pnr) {
				case 3: 
					n = wall.n;
					break;
				case 2:
					dv = vmath.vec_diff(wall.r2, wall.r1);
					n = vmath.vec_diff(ball.r, wall.r1);
					n = vmath.vec_unit(vmath.vec_diff(n, vmath.vec_proj(n, dv)));
					break;
				case 1:
					n = vmath.vec_unit(vmath.vec_diff(ball.r, wall.r1));
					break;
			}
			
			if (wall.pnr == 3 || wall.pnr == 2 || wall.pnr == 1) {
				temp2 = vmath.vec_proj(ball.v, n);
				n2 = vmath.vec_diff(ball.v, temp2);
				double loss = CUSHION_LOSS_O0 + (CUSHION_MAX_LOSS - CUSHION_LOSS_O0) * (1.0-Math.Exp(-vmath.vec_abs(temp2) / CUSHION_LOSS_WSPEED));
				temp = vmath.vec_scale(temp2, -(1 + Math.Sqrt(Math.Abs(1.0 - loss))));
				ball.v = vmath.vec_add(ball.v, temp);
				temp = vmath.vec_scale(vmath.vec_unit(vmath.vec_add(perimeter_speed_normal(ball, n), n2)), -vmath.vec_abs(temp) * MU_BANDE);
				v1 = vmath.vec_cross(vmath.vec_scale(temp, ball.m / 2.0 / ball.I), vmath.vec_scale(n, ball.d));
				temp2 = vmath.vec_add(v1, vmath.vec_proj(ball.w, v1));
				if (vmath.vec_mul(temp2, ball.w) < 0) {
					v1 = vmath.vec_diff(v1, temp2);
					temp = vmath.vec_scale(vmath.vec_unit(temp), vmath.vec_abs(v1) * 2 * ball.I / ball.m / ball.d);
				}
				ball.w = vmath.vec_add(ball.w, v1);
				temp.z = 0;
				ball.v = vmath.vec_add(ball.v, temp);
				ball.v.z = 0;
			}
		}

		/// <summary>
		/// Speed from spin of the ball's surface point at -n·d/2, the point facing a border whose
		/// normal n points at the ball.
		/// </summary>
		private static myVec perimeter_speed_normal(BallType ball, myVec normal) {
			return vmath.vec_cross(ball.w, vmath.vec_scale(normal, -ball.d / 2.0));
		}
			
		/// <summary>
		/// Speed from spin of the point touching the cloth, d/2 below the centre; adding v gives
		/// the slip that proceed_dt acts on.
		/// </summary>
		private static myVec perimeter_speed(BallType ball) {
			return vmath.vec_cross(ball.w, vmath.vec_xyz(0, 0, -ball.d/2.0));
		}

		/// <summary>
		/// Resolves a contact between b1, the ball being tested against, and b2, the moving ball.
		/// Along the line of centres b1 takes 90 per cent of the relative v and b2 keeps 10 per
		/// cent, then a spin-dependent impulse adds throw and evens out the two balls' spins. Sound
		/// and first-contact flags are updated first.
		/// </summary>
		private static void ball_ball_interaction(BallType b1, BallType b2) {
			b1.v.z = 0;
			b2.v.z = 0;


			float vol = (float) (vmath.vec_abs(vmath.vec_diff(b1.v, b2.v)));
			MainListAudio.volume = (float) ((0.8 *  vol) / 9.0);
			if (MainListAudio.volume > 0.02) {
				MainListAudio.numsound.Add(0);
			}
			
			// Only the first contact of a shot sets ballfirsttouch, to b1's nr.
			if(!ball0firsttouch){
				ballfirsttouch = b1.nr;
				ball0firsttouch = true;
			}
			
			// A ball touched by a non-cue ball gets its bongbibongcaichamdautien flag cleared, and
			// the non-cue ball's bivabang goes back to -1.
			if(b1.nr != 0){
				b2.bongbibongcaichamdautien=false;
				b1.bivabang=-1;
			}
				
			if(b2.nr != 0){
				b1.bongbibongcaichamdautien=false;
				b2.bivabang=-1;
			}
			
			if(bongcaidavabang){
				if(b2.nr == 0){
					b1.bongcaidavabang = true;
				}
				if(b1.nr == 0){
					b2.bongcaidavabang = true;
				}
			}
			myVec b1b2 = vmath.vec_diff(b1.r, b2.r);
			myVec temp = vmath.vec_unit(b1b2);
			
			BallType b1copy, b2copy;

			// Copies keep the frame change apart from the real balls, whose v is rebuilt from b1's
			// original v below.
			b1copy = copyBallType(b1);
			b2copy = copyBallType(b2);

			b2copy.v.x = b2copy.v.x - b1copy.v.x;
			b2copy.v.y = b2copy.v.y - b1copy.v.y;
			b2copy.v.z = b2copy.v.z - b1copy.v.z;

			b1copy.v.x = 0;
			b1copy.v.y = 0;
			b1copy.v.z = 0;

			// In b1's frame v3 is b2's relative v along the centre line and v6 the rest. Since 0.9
			// + 0.1 = 1, momentum along the line is kept, while only 0.81 + 0.01 = 0.82 of that
			// part's energy survives. For example, 2 m/s head-on into a resting ball leaves 1.8
			// and 0.2.
			myVec v3 = vmath.vec_scale(temp, vmath.vec_mul(temp, b2copy.v));
			myVec v6 = vmath.vec_diff(b2copy.v, v3);
			b2copy.v = vmath.vec_diff(b2copy.v, v3);
			b2copy.v = vmath.vec_add(b2copy.v, vmath.vec_scale(v3, 0.1));
			b1copy.v = vmath.vec_scale(v3, 0.9);

			// b2 must be rebuilt before b1.v changes, because both add b1's original v to leave
			// the frame.
			b2.v = vmath.vec_add(b1.v, vmath.vec_scale(b2copy.v, 1));
			b1.v = vmath.vec_add(b1.v, b1copy.v);

			myVec zero = vmath.vec_scale(b1copy.v, b1copy.m);
			
			// pspeed1 and pspeed2 are the spin speeds of the two facing surface points; with v6
			// they give f, the sliding direction at contact.
			myVec pspeed1 = vmath.vec_cross(b1.w, vmath.vec_scale(temp, -b1.d/2.0));
			myVec pspeed2 = vmath.vec_cross(b2.w, vmath.vec_scale(temp, b2.d/2.0));
			
			myVec f = vmath.vec_unit(vmath.vec_add(vmath.vec_diff(pspeed2, pspeed1), v6));
			// The trial impulse is 2000 times b1's new momentum: 1.8 m/s × 0.204 gives |p| ≈ 734
			// before the clamp.
			myVec p = vmath.vec_scale(f, - vmath.vec_abs(zero) * 2 * 1000);
			myVec y1 = vmath.vec_scale(vmath.vec_cross(p, temp), 1 * b2.d / b2.I);
			myVec y = vmath.vec_scale(vmath.vec_cross(p, temp), 1 * b1.d / b1.I);
			myVec wts1w0 = vmath.vec_scale(vmath.vec_proj(vmath.vec_diff(b2.w, b1.w), y1), 0.5);
			myVec wtcw = vmath.vec_scale(vmath.vec_proj(vmath.vec_diff(b1.w, b2.w), y1), 0.5);

			double test1 = vmath.vec_abs(y);
			double test2 = vmath.vec_abs(wtcw);
			double test3 = vmath.vec_abs(y1);
			double test4 = vmath.vec_abs(wts1w0);
			
			// If the spin change from p would exceed half the spin difference along its axis, p is
			// scaled down and each ball's spin moves exactly halfway toward the other's. Spins of
			// 10 and 0 become 5 and 5, and with no spin on either ball y and y1 become zero.
			if(test1 > test2 || test3 > test4){
				p = vmath.vec_scale(p, vmath.vec_abs(wts1w0)/vmath.vec_abs(y1));
				y1 = wts1w0;
				y = wtcw;
				
			}
			
			b1.w = vmath.vec_diff(b1.w, y);
			b2.w = vmath.vec_diff(b2.w, y1);
			// The impulse moves the two balls in opposite directions, flat on the cloth.
			myVec solan1 = vmath.vec_scale(p, -b1.m);
			myVec solan2 = vmath.vec_scale(p, b2.m);

			solan1.z = 0;
			solan2.z = 0;
			
			b1.v = vmath.vec_add(b1.v, solan1);
			b2.v = vmath.vec_add(b2.v, solan2);
			b1.v.z = 0;
			b2.v.z = 0;
		}

		/// <summary>
		/// Copies mass, inertia, size, r, v, w, the three b vectors, nr and the in_game, in_fov and
		/// in_hole fields into a new ball with new vectors, so changes to the copy never touch the
		/// original; null vectors become new default vectors.
		/// </summary>
		private static BallType copyBallType(BallType b){
			BallType result = new BallType();
			result.m = b.m;
			result.I = b.I;
			result.d = b.d;
			if(b.r != null)
				result.r = new myVec(b.r.x, b.r.y, b.r.z);
			else
				result.r = new myVec();
			
			if(b.v != null)
				result.v = new myVec(b.v.x, b.v.y, b.v.z);
			else
				result.v = new myVec();
			
			if(b.w != null)
				result.w = new myVec(b.w.x, b.w.y, b.w.z);
			else
				result.w = new myVec();
			
			if(b.b[0] != null)
				result.b[0] = new myVec(b.b[0].x, b.b[0].y, b.b[0].z);
			else
				result.b[0] = new myVec();
			if(b.b[1] != null)
				result.b[1] = new myVec(b.b[1].x, b.b[1].y, b.b[1].z);
			else
				result.b[1] = new myVec();
			if(b.b[2] != null)
				result.b[2] = new myVec(b.b[2].x, b.b[2].y, b.b[2].z);
			else
				result.b[2] = new myVec();
			
			result.nr = b.nr;
			result.in_game = b.in_game;
			result.in_fov = b.in_fov;
			result.in_hole = b.in_hole;
			
			return result;
		}		
	}
}
