/*
 * Static helpers for geometry on a table. A 512-entry sine table backs fast sine and cosine, and
 * formula approximations give fast arctangents. Double-precision operations on myVec cover add,
 * scale, dot, cross, projection and rotation about an axis, and Vector3 helpers cover orientation
 * tests, distances and screen-to-world conversion. getTableCorFromCore multiplies myVec values by
 * 10, and getCoreCorFromGame divides by 10, so the two undo each other. Shared static fields hold
 * a circle centre, radius and angle that initPointInCircle and setDirCue write and pointInCirle
 * reads. initlookup_cossin_table must run before fastsin or fastcos, which otherwise read zeros.
 */
using UnityEngine;
using System;

namespace AssemblyCSharp
{
	public class vmath
	{		
		/// <summary>
		/// Table index i stands for the angle i·π/256, so 256 is half a turn and 128 a quarter
		/// turn. Because 512 is a power of two, "&amp; 511" wraps any index into 0..511.
		/// </summary>
		private const int MAX_CIRCLE_ANGLE = 512;
		private const int HALF_MAX_CIRCLE_ANGLE = 256;
		private const int QUARTER_MAX_CIRCLE_ANGLE = 128;
		private const int MASK_MAX_CIRCLE_ANGLE = 511;
		public static readonly double M_PI = 3.14159265358979;
		public static readonly double M_PI_4 = 0.78539816339744;
		/// <summary>
		/// Shared by every caller: initPointInCircle sets these together, setDirCue replaces only
		/// alpha, and pointInCirle reads x0, y0, r and alpha.
		/// </summary>
		public static int n;
		public static float x0;
		public static float y0;
		public static float alpha;
		public static float r;
		public const float CAMERA_DISTANCE = 19.8f;
		public const float TABLE_W = 0.5334f;
		public const float TABLE_H = 1.0668f;
		public const float D_OVER_2 = 0.03429f;

		/// <summary>
		/// Every entry is 0 until initlookup_cossin_table fills it.
		/// </summary>
		public static float[] fast_cossin_table = new float[MAX_CIRCLE_ANGLE];

		/// <summary>
		/// Scratch vectors kept between calls. pointInCirle overwrites outVec.x and outVec.y, and
		/// returns a copy because Vector3 is a struct.
		/// </summary>
		public static Vector3 outVec= default(Vector3);
		public static Vector3 dirVec= default(Vector3);
		public vmath ()
		{
		}

		public static void setDirCue(float alphain){
			alpha=alphain;
		}
		public static void initPointInCircle(int nin,float rin,float x0in,float y0in,float alphain)
		{
			vmath.n=nin;vmath.r=rin;vmath.alpha=alphain;
			vmath.x0=x0in;vmath.y0=y0in;outVec.z=0;
			dirVec.z=0;
		}

		/// <summary>
		/// The angle is measured from the +y axis towards -x. With alpha = 0 the point is (x0, y0 +
		/// r), and with alpha = π/2 it is (x0 - r, y0).
		/// </summary>
		public static Vector3 pointInCirle()
		{

			float angle = alpha;
			outVec.x = x0 - (float)(r * Math.Sin (angle));
			outVec.y = y0 + (float)(r * Math.Cos(angle));
			return outVec;
		}


		/// <summary>
		/// Takes the sign of the 2D cross product (p2-p1)×(p3-p1) and ignores z. It gives 1 when p3
		/// lies counterclockwise (left) of the line p1→p2, -1 when it lies right of it, and 0 when
		/// the points are collinear.
		/// </summary>
		public static int checkapointwithaline(Vector3 p1,Vector3 p2,Vector3 p3){
			int check=(int)Math.Sign((p2.x - p1.x) * (p3.y - p1.y) - (p2.y - p1.y) * (p3.x- p1.x));
			return check;

		}

		public static float magnitude(Vector3 v1,Vector3 v2){
			return (float)Math.Sqrt((v1.x-v2.x)*(v1.x-v2.x)+(v1.y-v2.y)*(v1.y-v2.y)+(v1.z-v2.z)*(v1.z-v2.z));
		}

		/*
	 1-4
	 3-2
	    */
		public static int getVecDir(Vector3 v1,Vector3 v2){
			// The quadrant is chosen by strict comparisons: 1 when v1 is below v2 in both x and y,
			// 2 when only x is below, 3 when only y is below, and 4 otherwise. A tie counts as
			// "not below".
			if (v1.x - v2.x < 0) { 
				if (v1.y - v2.y < 0) {
					return 1;
				}
				return 2;
			}
			if (v1.y - v2.y < 0) {
				return 3;
			}
			return 4;
		}
		/// <summary>
		/// Returns v2 + 2(v2 - v1), which lies on the ray v1→v2 at three times that distance from
		/// v1. For example, v1 = (0,0,0) and v2 = (1,0,0) give (3,0,0).
		/// </summary>
		public static Vector3 getPointDirDes(Vector3 v1,Vector3 v2){
			Vector3 test = new Vector3 (v2.x + 2 * (v2.x - v1.x), v2.y + 2 * (v2.y - v1.y), v2.z + 2 * (v2.z - v1.z));
			return test;
		}

		/// <summary>
		/// Treats vecin as screen pixels and unprojects it through Camera.main at CAMERA_DISTANCE
		/// world units in front of the camera.
		/// </summary>
		public static Vector3 get3Dposfrom2D(Vector2 vecin){
			Vector3 pointstart=new Vector3(vecin.x,vecin.y,CAMERA_DISTANCE);
			pointstart = Camera.main.ScreenToWorldPoint (pointstart);
			return pointstart;
		}

		public static Vector3 getTableCorFromCore(myVec vecin)
		{
			return new Vector3 ((10*(float)vecin.x),(10*(float)vecin.y),(10*(float)vecin.z));
		}

		public static myVec getCoreCorFromGame(double vecinx,double veciny,double vecinz)
		{
			return new myVec (vecinx/10,veciny/10,vecinz/10);
		}


		/// <summary>
		/// The literals equal TABLE_W, TABLE_H and D_OVER_2. x must lie strictly within TABLE_W -
		/// D_OVER_2 of zero, and y strictly between -TABLE_H + D_OVER_2 and -TABLE_W.
		/// </summary>
		public static bool checkintable(myVec vecin)
		{
			//6,1-0,5334;12,82- 1,0668;546-0,04286;5991-0,035
			if(vecin.x<(0.5334f-0.03429f)&&vecin.x>(-0.5334f+0.03429f)&&vecin.y<(-0.5334f)&&vecin.y>((-1.0668f+0.03429f)))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Applies exactly the same bounds test as checkintable.
		/// </summary>
		public static bool checkintablelancuoi(myVec vecin)
		{
			//6,1-0,5334;12,82- 1,0668;546-0,04286;5991-0,035
			if(vecin.x<(0.5334f - 0.03429f)&&vecin.x>(-0.5334f + 0.03429f)&&vecin.y<(-0.5334f)&&vecin.y>((-1.0668f+0.03429f)))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Returns true only when ourball is strictly inside the x/y rectangle and no tested
		/// object's xy position is closer than 0.685801. A point outside the rectangle returns
		/// false without the distance loop running.
		/// </summary>
		public static bool checkingametable(UnityEngine.Vector3 ourball, GameObject[] big)
		{
			bool isball=true;
			if(ourball.x<(4.9911f)&&ourball.x>(-4.9911f)&&ourball.y<10.3251f&&ourball.y>(-10.3251f))
			{
				// Starts at 1, so big[0] is never tested. big needs at least 16 elements, or
				// indexing throws.
				for (int i=1;i<16;i++) {
					if (Math.Sqrt((ourball.x - big[i].transform.position.x) * (ourball.x - big[i].transform.position.x) + 
						(ourball.y - big[i].transform.position.y) * (ourball.y - big[i].transform.position.y)) < 0.685801f) {
						isball=false;
						break;
					}
				}			
				return isball;
			}
			return false;		
		}
		/*
 * Angle = x * (180 / pi) ==> x = Angle * (pi / 180)
 * 180/pi = 57.29577951308232
 * pi/180 = 0.01745329251994
 * lookup_cossin_table[MAX_CIRCLE_ANGLE],
 * use value in array, i. e: sin(x): (x < 0), lookup_cossin_table[-(x & MASK_MAX_CIRCLE_ANGLE) + MAX_CIRCLE_ANGLE];
 */

		public static void initlookup_cossin_table()
		{
			// Entry i = sin(i·π/256). For example, entry 128 = sin(π/2) = 1 and entry 384 =
			// sin(3π/2) = -1.
			for(long i=0;i<MAX_CIRCLE_ANGLE;i++)
			{
				fast_cossin_table[i] = (float) Math.Sin(i*M_PI/HALF_MAX_CIRCLE_ANGLE);
			}
		}

		/// <summary>
		/// Converts radians to table steps and truncates towards zero, giving a resolution of
		/// π/256. Cosine is sine shifted by a quarter turn. For example, n = 0 reads entry 128 (1),
		/// and n = π/2 gives i = 128 and reads entry 256 (0).
		/// </summary>
		public static float fastcos(float n)
		{
			float f = (float)(n * HALF_MAX_CIRCLE_ANGLE/M_PI);
			int i = (int)f;

			// Cosine is even, so a negative step count uses its absolute value.
			if (i < 0)
				return fast_cossin_table [ (-i + QUARTER_MAX_CIRCLE_ANGLE) & MASK_MAX_CIRCLE_ANGLE];
			return fast_cossin_table [ (i + QUARTER_MAX_CIRCLE_ANGLE) & MASK_MAX_CIRCLE_ANGLE];
		}

		/// <summary>
		/// Example: n = π/2 gives f = 128, which reads entry 128 = 1. n = -π/2 gives i = -128,
		/// which reads entry 384 = -1.
		/// </summary>
		public static float fastsin(float n)
		{
			float f = (float)(n * HALF_MAX_CIRCLE_ANGLE/M_PI);
			int i = (int)f;

			// sin is odd, so for a negative angle the entry 512 - (|i| & 511) is read. When |i| is
			// a multiple of 512 this index is 512, so it is masked back to entry 0.
			if (i < 0)
				return fast_cossin_table [ (-(-i & MASK_MAX_CIRCLE_ANGLE) + MAX_CIRCLE_ANGLE) & MASK_MAX_CIRCLE_ANGLE];
			return fast_cossin_table [ (i) & MASK_MAX_CIRCLE_ANGLE];
		}

		/// <summary>
		/// Polynomial in x. x = 0 gives 0 and x = 1 gives exactly M_PI_4, because the correction
		/// term vanishes when |x| = 1.
		/// </summary>
		public static float fastatan(float x)
		{
			return (float)(M_PI_4 * x - x * (Math.Abs(x) - 1) * (0.2447 + 0.0663 * Math.Abs(x)));
		}

		/// <summary>
		/// Approximates the angle from the ratio r, which runs from -1 to 1, with y's sign applied
		/// at the end. Results lie in [-π, π].
		/// </summary>
		public static float fastatan2(float y, float x)
		{
			float coeff_1 = (float)(M_PI / 4d);
			float coeff_2 = 3 * coeff_1;
			float abs_y = Math.Abs(y);
			float angle;

			if (x > 0)
			{
				// x > 0 gives angles in 0..π/2. For (y=1, x=1), r = 0 gives π/4, and for (y=0,
				// x=1), r = 1 gives 0.
				float r = (x - abs_y) / (x + abs_y);
				angle = coeff_1 - coeff_1 * r;
			} 
			else
			{
				// x ≤ 0 gives angles in π/2..π. For (y=1, x=0), r = 1 gives π/2, and for (y=0,
				// x=-1), r = -1 gives π. When x and y are both 0 the division is 0/0.
				float r = (x + abs_y) / (abs_y - x);
				angle = coeff_2 - coeff_1 * r;
			}

			return y < 0 ? -angle : angle;
		}

		// Vecto phuong dien
		/// <summary>
		///  VecTo phuong
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>

		public static myVec vec_xyz( double x , double y , double z )
		{
			myVec v = new myVec ();
			v.x = x;
			v.y = y;
			v.z = z;
			return v;
		}

		public static double vec_abs( myVec v )
		{
			return Math.Sqrt(v.x*v.x + v.y*v.y + v.z*v.z); 
		}

		/// <summary>
		/// A length at or below 1e-50 returns the zero vector instead of dividing by it.
		/// </summary>
		public static myVec vec_unit( myVec v )
		{
			myVec v1 = new myVec();
			double a = vec_abs(v);

			if (Math.Abs(a) > 1e-50)
			{
				v1.x = v.x / a;
				v1.y = v.y / a;
				v1.z = v.z / a;
			}
			else
			{
				v1.x = 0.0; v1.y = 0.0; v1.z = 0.0;
			}

			return v1;
		}

		public static myVec vec_cross( myVec v1 , myVec v2 )
		{
			myVec v3 = new myVec();
			v3.x = v1.y*v2.z - v2.y*v1.z;
			v3.y = v1.z*v2.x - v2.z*v1.x;
			v3.z = v1.x*v2.y - v2.x*v1.y;
			return v3;
		}

		public static myVec vec_ez()
		{
			return vec_xyz(0.0, 0.0, 1.0);
		}

		public static myVec vec_add( myVec v1, myVec v2 )
		{
			myVec v3 = new myVec();
			v3.x = v1.x + v2.x;
			v3.y = v1.y + v2.y;
			v3.z = v1.z + v2.z;
			return v3;
		}

		public static myVec vec_scale( myVec v1, double scale )
		{
			myVec v2 = new myVec();
			v2.x = v1.x * scale;
			v2.y = v1.y * scale;
			v2.z = v1.z * scale;
			return v2;
		}

		/*  v*v  */
		public static double vec_abssq( myVec v )
		{
			return v.x*v.x + v.y*v.y + v.z*v.z;
		}

		public static myVec vec_diff( myVec v1, myVec v2 )
		{
			myVec v3 = new myVec();
			v3.x = v1.x - v2.x;
			v3.y = v1.y - v2.y;
			v3.z = v1.z - v2.z;
			return v3;
		}

		/*
	 * Vp = v1 . v2 / (v2.v2)
	 *
	 */
		public static myVec vec_proj(myVec v1, myVec v2 )
		{
			// The result is v2 scaled by (v1·v2)/(v2·v2). A zero v2 returns v1 unchanged, so
			// vec_ncomp then yields the zero vector.
			double a = v2.x*v2.x + v2.y*v2.y + v2.z*v2.z;
			
			if (a > 0.0)
				return vec_scale(v2, (vec_mul(v1, v2) / a));
			else
				return v1;
		}

		public static double vec_mul(myVec v1 , myVec v2 )
		{
			return v1.x*v2.x + v1.y*v2.y + v1.z*v2.z;
		}

		/*        Reference: http://en.wikipedia.org/wiki/Rotation_matrix        */

		public static void rot_ax( myVec ax , myVec[] v , int nr , double phi )
		{
			// Rotates the first nr vectors of v in place by phi radians about ax. nr must not
			// exceed v.Length. A zero phi or a zero-length axis leaves v unchanged.
			myVec u1x , u2x , uax , vr = new myVec() , v2 = new myVec () , w = new myVec ();
			int i;

			if ( (phi!=0.0)  && (vec_abs(ax)>0.0 ) )
			{
				uax = vec_unit(ax);
				// Picks w as the basis axis along the smallest component of uax, which keeps w far
				// from parallel to the axis. On ties, later tests override earlier ones.
				if ( (Math.Abs(uax.x)<=Math.Abs(uax.y)) && (Math.Abs(uax.x)<=Math.Abs(uax.z)) )
					w = vec_xyz(1.0,0.0,0.0);
				if ( (Math.Abs(uax.y)<=Math.Abs(uax.z)) && (Math.Abs(uax.y)<=Math.Abs(uax.x)) )
					w = vec_xyz(0.0,1.0,0.0);
				if ( (Math.Abs(uax.z)<=Math.Abs(uax.x)) && (Math.Abs(uax.z)<=Math.Abs(uax.y)) )
					w = vec_xyz(0.0,0.0,1.0);
				// Removes w's part along uax to get a unit u1x perpendicular to the axis. uax ×
				// u1x then completes a right-handed frame (u1x, u2x, uax).
				u1x = vec_unit(vec_diff(w ,vec_scale(uax,vec_mul(w,uax)) ));
				u2x = vec_cross(uax , u1x);
				for( i=0 ; i<nr ; i++ )
				{
					// Expresses v[i] in the frame, rotates within the u1x–u2x plane, keeps the
					// axis component, and maps the result back to world axes.
					vr.x = vec_mul( v[i] , u1x );
					vr.y = vec_mul( v[i] , u2x );
					vr.z = vec_mul( v[i] , uax );
					v2.x = vr.x * Math.Cos(phi) - vr.y * Math.Sin(phi);
					v2.y = vr.y * Math.Cos(phi) + vr.x * Math.Sin(phi);
					v2.z = vr.z;
					v[i].x = v2.x*u1x.x + v2.y*u2x.x + v2.z*uax.x;
					v[i].y = v2.x*u1x.y + v2.y*u2x.y + v2.z*uax.y;
					v[i].z = v2.x*u1x.z + v2.y*u2x.z + v2.z*uax.z;
				}
			}
		}

		/*  Norm component of v1 on v2.  */
		public static myVec vec_ncomp(myVec v1, myVec  v2 )
		{
			return vec_diff(v1, vec_proj(v1, v2));
		}

		/*  Mo dun tu v den duong thang v1-v2 */
		public static double vec_ndist(myVec v, myVec v1, myVec  v2 )
		{
			// The distance from v to the infinite line through v1 and v2 is the length of v-v1
			// normal to v2-v1. When v1 equals v2 the result is 0.
			return vec_abs(vec_ncomp(vec_diff(v, v1), vec_diff(v2, v1)));
		}

		public static myVec vec_null()
		{
			return vec_xyz(0.0, 0.0, 0.0);
		}



		/// <summary>
		/// Truncates d towards zero to 7 decimal places by text. For example, 1.23456789 becomes
		/// 1.2345678 and -0.5 becomes -0.5. int.Parse throws if the integer part is outside the int
		/// range.
		/// </summary>
		public static double autoround( double d)
		{
			string str = String.Format("{0:F20}", d);
			string[] ss;
			// F20 uses no group separators, so a comma can only be a culture's decimal separator.
			if (str.Contains (",")) {
				ss = str.Split (',');
			} else {
				ss = str.Split('.');
			}
			if (ss [0].Contains ("-")) {
				// Splitting "-12" on '-' gives ["", "12"], so s1[1] holds the digits.
				string[] s1=ss[0].Split('-');
				string s11 = s1 [1];
				string s22;

				if (ss.Length>1) {
					s22 = ss [1];
					// Keeps exactly 7 fraction digits, so s33 * 1e-7 restores them. For example,
					// "5" is padded to "5000000" and gives 0.5.
					if (s22.Length > 7) {
						s22 = s22.Substring (0, 7);
					} else if (s22.Length < 7) {
						int count = 7 - s22.Length;
						for (int i = 0; i < count; i++) {
							s22 += "0";
						}
					}
					int s33 = int.Parse (s22);
					return -1d * int.Parse (s11) - s33 * 0.0000001;
				}
				return -1d * int.Parse (s11);
			} else {
				string s11 = ss [0];
				string s22;

				if (ss.Length>1) {
					s22 = ss [1];
					if (s22.Length > 7) {
						s22 = s22.Substring (0, 7);
					} else if (s22.Length < 7) {
						int count = 7 - s22.Length;
						for (int i = 0; i < count; i++) {
							s22 += "0";
						}
					}
					int s33 = int.Parse (s22);
					return 1d * int.Parse (s11)+ s33 * 0.0000001;
				}

				return 1d * int.Parse (s11);
			}
		}


	}
}
