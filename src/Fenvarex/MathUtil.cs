/*
 * Groups float math, easing and interpolation helpers, color, vector and matrix types, a small
 * random number generator and byte-order-aware binary readers under one MathUtil class, built on
 * XNA's Matrix and Vector4. vector3d wraps a Vector4 and matrix44 wraps a Matrix. matrix44's
 * zero-based M<row><col> properties map onto XNA's one-based fields, and vector3d.mul multiplies a
 * row vector by the matrix, so translation sits in the fourth row. Mutating methods on vectors,
 * matrices and colors write into this and return it, so calls can be chained. random keeps a
 * four-word state that is stepped before each draw while auto-shuffle is on. binary_reader picks a
 * reader that decodes bytes as stored or one that reverses each multi-byte value, and both can
 * also decode from a byte array at an offset.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
    using Microsoft.Xna.Framework;
namespace Fenvarex
{
		/// <summary>
		/// Mostly static helpers plus nested types; the only static state it owns directly is the
		/// t_v scratch vector used by triangle_measure.
		/// </summary>
		public class MathUtil
		{
			/// <summary>
			/// The long literals are narrowed to float, so pi is about 3.1415927 and pi2 about
			/// 6.2831855; sqrt2 and sqrt3 round the same way.
			/// </summary>
			public const float pi = (float)3.1415926535897932384626433832795;
			public const float pi2 = (float)3.1415926535897932384626433832795 * 2;
			public const float sqrt2 = (float)1.41421356237309504880168872420970;
			public const float sqrt3 = (float)1.73205080756887729352744634150587;
			public const float degree0 = 0.0f;
			/// <summary>
			/// Angle constants are radians computed as degrees / 360 * 2pi, e.g. degree90 = 0.25 *
			/// 6.2831855, which is about 1.5707964, and degree360 equals pi2.
			/// </summary>
			public const float degree45 = 45.0f / 360.0f * (float)3.1415926535897932384626433832795 * 2;
			public const float degree90 = 90.0f / 360.0f * (float)3.1415926535897932384626433832795 * 2;
			public const float degree180 = 180.0f / 360.0f * (float)3.1415926535897932384626433832795 * 2;
			public const float degree270 = 270.0f / 360.0f * (float)3.1415926535897932384626433832795 * 2;
			public const float degree360 = 360.0f / 360.0f * (float)3.1415926535897932384626433832795 * 2;
			/// <summary>
			/// Rounded to float, about 0.33333334, so multiplying by it can differ from dividing by
			/// 3 in the last bit.
			/// </summary>
			public const float inverse3 = 1.0f / 3.0f;
			/// <summary>
			/// Each trig wrapper computes in double through System.Math and narrows the result to
			/// float, so angles are in radians.
			/// </summary>
			public static float sinf(float a){ return (float)System.Math.Sin(a); }
			public static float cosf(float a){ return (float)System.Math.Cos(a); }
			public static float tanf(float a){ return (float)System.Math.Tan(a); }
			/// <summary>
			/// Writes both results through ref, so the caller must pass already-initialized
			/// variables; the matrix rotation code sets sin and cos to 0 before calling it for that
			/// reason.
			/// </summary>
			public static void sin_cos(float a, ref float dst_s, ref float dst_c){ dst_s = (float)System.Math.Sin(a); dst_c = (float)System.Math.Cos(a); }
			public static float atanf(float a){ return (float)System.Math.Atan(a); }
			/// <summary>
			/// Argument order follows Math.Atan2: b is the y value and a is the x value, so
			/// atan2f(1, 0) is about pi/2 and atan2f(0, -1) is about pi.
			/// </summary>
			public static float atan2f(float b, float a){ return (float)System.Math.Atan2(b,a); }
			public static float asinf(float a){ return (float)System.Math.Asin(a); }
			public static float acosf(float a){ return (float)System.Math.Acos(a); }
			/// <summary>
			/// Writes to the console in every build, unlike the Debug-based asserts below.
			/// </summary>
			public static void DEBUG_OUTPUT(string msg){ System.Console.WriteLine (msg); }
			public static void ML_INITIALIZE_TIMER(){}
			public static void ML_UPDATE_TIMER(){}
			public static void ML_MAKEVERTEX_TIMER(){}
			public static void ML_DRAWTIMER(){}
			#region utility for conversion from/to string.
			/// <summary>
			/// Packs four values from high byte to low: (1,2,3,4) gives 0x01020304. Nothing is
			/// masked, so an argument above 255 spills into the neighbouring byte through the OR.
			/// </summary>
			public static int ML_MAKE_SIGN_32(int A, int B, int C, int D){ return(A<<24|B<<16|C<<8|D); }
			/// <summary>
			/// Same packing with the order reversed: (1,2,3,4) gives 0x04030201.
			/// </summary>
			public static int ML_MAKE_SIGN_R32(int A, int B, int C, int D){ return(D<<24|C<<16|B<<8|A); }
			/// <summary>
			/// long.Parse and double.Parse use the current culture's number format and throw
			/// FormatException on text they cannot parse, instead of stopping at the first bad
			/// character.
			/// </summary>
			public static Int64 strtol(string str){ return	long.Parse(str); }
			public static double strtod(string str){ return double.Parse(str);  }
			/// <summary>
			/// Counts UTF-16 code units, so a character outside the Basic Multilingual Plane counts
			/// as 2.
			/// </summary>
			public static int strlen(string str){ return str.Length; }
			/// <summary>
			/// String.CompareTo is a culture-sensitive comparison and only its sign matters; a null
			/// s0 throws NullReferenceException, while a null s1 gives a positive result.
			/// </summary>
			public static int strcmp(string s0, string s1){ return s0.CompareTo(s1);  }
			#endregion
			#region utility for assert.
			/// <summary>
			/// Debug.Assert is compiled out of non-DEBUG builds, but this wrapper is not, so cond
			/// is still evaluated at every call site in release builds.
			/// </summary>
			public static void ML_ASSERT(bool cond){ System.Diagnostics.Debug.Assert(cond); }
			public static void ML_ASSERT_MESSAGE(bool cond, string message){ System.Diagnostics.Debug.Assert(cond,message); }
			public static void ML_PTR_ASSERT(bool ptr){ System.Diagnostics.Debug.Assert(ptr); }
			public static void ML_PTR_ASSERT_MESSAGE(int ptr, string message){}
			public static void ML_STATIC_ASSERT(bool cond){}
			/// <summary>
			/// Computed in double before narrowing: about 0.7853982.
			/// </summary>
			public const float ML_PI_4 = (float)(Math.PI / 4.0);
			#endregion
			#region utility for ease.
			public static float ease_in<T>(float rate){ return 0; }
			public static float ease_out<T>(float rate){ return 0; }
			public static float ease_in_out<T>(float rate){ return 0; }
			public static float ease_out_in<T>(float rate){ return rate <= 0.5f ? ease_out<T>(rate*2)*0.5f : ease_in<T>((rate-0.5f)*2)*0.5f + 0.5f; }
			/// <summary>
			/// Sine ease-in maps 0 to 0 and 1 to 1 and starts slowly: rate 0.5 gives 1 - cos(pi/4),
			/// about 0.2929.
			/// </summary>
			public static float ease_in_sin(float rate){ return 1 - cosf(rate * pi * 0.5f); }
			/// <summary>
			/// Sine ease-out starts fast: rate 0.5 gives sin(pi/4), about 0.7071.
			/// </summary>
			public static float ease_out_sin(float rate){ return sinf(rate * pi * 0.5f); }
			/// <summary>
			/// Splits at 0.5. The first half feeds rate*2 into ease-in and halves the output; the
			/// second half feeds (rate-0.5)*2 into ease-out and maps the output onto 0.5..1. Both
			/// halves give 0.5 at rate 0.5, so the curve is continuous. Rate 0.25 gives about
			/// 0.1464 and rate 0.75 about 0.8536.
			/// </summary>
			public static float ease_in_out_sin(float rate){ return rate <= 0.5f ? ease_in_sin(rate*2)*0.5f : ease_out_sin((rate-0.5f)*2)*0.5f + 0.5f; }
			/// <summary>
			/// Same split with ease-out first, so the curve is fast, then slow, then fast: rate
			/// 0.25 gives about 0.3536.
			/// </summary>
			public static float ease_out_in_sin(float rate){ return rate <= 0.5f ? ease_out_sin(rate*2)*0.5f : ease_in_sin((rate-0.5f)*2)*0.5f + 0.5f; }
			/// <summary>
			/// Quarter-circle ease-in, 1 - sqrt(1 - rate^2): rate 0.5 gives about 0.1340. A rate
			/// outside -1..1 makes the square root argument negative and returns NaN.
			/// </summary>
			public static float ease_in_circle(float rate){ return 1-sqrtf(1-rate*rate); }
			/// <summary>
			/// Mirrors the input with rate = 1 - rate before the square root: rate 0.5 gives
			/// sqrt(0.75), about 0.8660. Input outside 0..2 gives NaN.
			/// </summary>
			public static float ease_out_circle(float rate){ rate=1-rate; return sqrtf(1-rate*rate); }
			/// <summary>
			/// Joins the circle curves with the same half-and-half split as the sine version, so
			/// rate 0.5 maps to 0.5.
			/// </summary>
			public static float ease_in_out_circle(float rate){ return rate <= 0.5f ? ease_in_circle(rate*2)*0.5f : ease_out_circle((rate-0.5f)*2)*0.5f + 0.5f; }
			public static float ease_out_in_circle(float rate){ return rate <= 0.5f ? ease_out_circle(rate*2)*0.5f : ease_in_circle((rate-0.5f)*2)*0.5f + 0.5f; }
			#endregion
			public static bool check_environment(env_check_ version, env_check_ flag,
				int struct_menber_offset_i8, int struct_menber_offset_i16, int struct_menber_offset_i32, int struct_menber_offset_i64, int struct_menber_offset_f32, int struct_menber_offset_f64){ version = env_check_.env_check_version; flag = env_check_.env_check_version_minor; return true; }
			public enum Version{ version_major=1, version_minor=0, version_patch=0, }
			public enum env_check_{ env_check_version_major=1, env_check_version_minor=0, env_check_version_patch=0,
				env_check_compile_option_assert = 0, env_check_version = 1048576, env_check_compile_option = 0 }

			#region utility for interpolation.
			/// <summary>
			/// Not clamped: rate 0.25 between 10 and 20 gives 12.5, and rate 2 extrapolates to 30.
			/// </summary>
			public static float lerp(float rate, float x0, float x1){ return x0 + (x1 - x0) * rate; }
			/// <summary>
			/// Cubic Hermite spline: at t = 0 it returns x0 and at t = 1 it returns x1, with v0 and
			/// v1 as end tangents. At t = 0.5 the four weights are 0.5, 0.5, 0.125 and -0.125, so
			/// x0=0, x1=1 and zero tangents give 0.5.
			/// </summary>
			public static float hermite(float rate, float x0, float x1, float v0, float v1){
				float t = rate; float t2 = t * t; float t3 = t * t * t;
				return (2*t3 - 3*t2 + 1)*x0 + (-2*t3 + 3*t2)*x1 + (t3 - 2*t2 + t)*v0 + (t3 - t2)*v1; }
			/// <summary>
			/// Cubic Bezier in Bernstein form, with k = 3t(1-t) shared by the two middle terms. At
			/// t = 0.5, inv = 0.5 and k = 0.75, so the weights are 0.125, 0.375, 0.375 and 0.125.
			/// The curve touches x0 and x3, while x1 and x2 only pull it.
			/// </summary>
			public static float bezier(float rate, float x0, float x1, float x2, float x3){
				float inv = 1 - rate; float k = rate * inv * 3;
				return x0*inv*inv*inv + x1*k*inv + x2*k*rate + x3*rate*rate*rate; }
			/// <summary>
			/// Interpolates X, Y and Z separately and sets W to 1 whatever the inputs' W values
			/// are; the Hermite and Bezier overloads below do the same.
			/// </summary>
			public static vector3d lerp(float rate, vector3d x0, vector3d x1){ return new vector3d(lerp(rate,x0.X,x1.X), lerp(rate,x0.Y,x1.Y), lerp(rate,x0.Z,x1.Z), 1); }
			/// <summary>
			/// One scalar tangent pair is shared by all three axes; the next overload takes a
			/// separate tangent per axis.
			/// </summary>
			public static vector3d hermite(float rate, vector3d x0, vector3d x1, float v0, float v1){ return new vector3d(hermite(rate,x0.X,x1.X,v0,v1), hermite(rate,x0.Y,x1.Y,v0,v1), hermite(rate,x0.Z,x1.Z,v0,v1), 1); }
			public static vector3d hermite(float rate, vector3d x0, vector3d x1, vector3d v0, vector3d v1){ return new vector3d(hermite(rate,x0.X,x1.X,v0.X,v1.X), hermite(rate,x0.Y,x1.Y,v0.Y,v1.Y), hermite(rate,x0.Z,x1.Z,v0.Z,v1.Z), 1); }
			public static vector3d bezier(float rate, vector3d x0, vector3d x1, vector3d x2, vector3d x3){ return new vector3d(bezier(rate,x0.X,x1.X,x2.X,x3.X), bezier(rate,x0.Y,x1.Y,x2.Y,x3.Y), bezier(rate,x0.Z,x1.Z,x2.Z,x3.Z), 1); }
			/// <summary>
			/// The color types are classes, so ref only lets the callee rebind the caller's
			/// variable; these overloads just read the inputs and return a new color. Each
			/// constructor call follows its own type's channel order: argb is (A,R,G,B) and rgba is
			/// (R,G,B,A).
			/// </summary>
			public static color_rgb lerp(float rate, ref color_rgb x0, ref color_rgb x1){ return new color_rgb(lerp(rate,x0.R,x1.R), lerp(rate,x0.G,x1.G), lerp(rate,x0.B,x1.B)); }
			public static color_argb lerp(float rate, ref color_argb x0, ref color_argb x1){ return new color_argb(lerp(rate,x0.A,x1.A), lerp(rate,x0.R,x1.R), lerp(rate,x0.G,x1.G), lerp(rate,x0.B,x1.B)); }
			public static color_rgba lerp(float rate, ref color_rgba x0, ref color_rgba x1){ return new color_rgba(lerp(rate,x0.R,x1.R), lerp(rate,x0.G,x1.G), lerp(rate,x0.B,x1.B), lerp(rate,x0.A,x1.A)); }
			/// <summary>
			/// The scalar tangents apply to every channel, alpha included, and results are not
			/// clamped, so nonzero tangents or a rate outside 0..1 can push channels past 0..1.
			/// </summary>
			public static color_rgb hermite(float rate, ref color_rgb x0, ref color_rgb x1, float v0, float v1){ return new color_rgb(hermite(rate,x0.R,x1.R,v0,v1), hermite(rate,x0.G,x1.G,v0,v1), hermite(rate,x0.B,x1.B,v0,v1)); }
			public static color_argb hermite(float rate, ref color_argb x0, ref color_argb x1, float v0, float v1){ return new color_argb(hermite(rate,x0.A,x1.A,v0,v1), hermite(rate,x0.R,x1.R,v0,v1), hermite(rate,x0.G,x1.G,v0,v1), hermite(rate,x0.B,x1.B,v0,v1)); }
			public static color_rgba hermite(float rate, ref color_rgba x0, ref color_rgba x1, float v0, float v1){ return new color_rgba(hermite(rate,x0.R,x1.R,v0,v1), hermite(rate,x0.G,x1.G,v0,v1), hermite(rate,x0.B,x1.B,v0,v1), hermite(rate,x0.A,x1.A,v0,v1)); }
			public static color_rgb hermite(float rate, ref color_rgb x0, ref color_rgb x1, ref color_rgb v0, ref color_rgb v1){ return new color_rgb(hermite(rate,x0.R,x1.R,v0.R,v1.R), hermite(rate,x0.G,x1.G,v0.G,v1.G), hermite(rate,x0.B,x1.B,v0.B,v1.B)); }
			public static color_argb hermite(float rate, ref color_argb x0, ref color_argb x1, ref color_argb v0, ref color_argb v1){ return new color_argb(hermite(rate,x0.A,x1.A,v0.A,v1.A), hermite(rate,x0.R,x1.R,v0.R,v1.R), hermite(rate,x0.G,x1.G,v0.G,v1.G), hermite(rate,x0.B,x1.B,v0.B,v1.B)); }
			public static color_rgba hermite(float rate, ref color_rgba x0, ref color_rgba x1, ref color_rgba v0, ref color_rgba v1){ return new color_rgba(hermite(rate,x0.R,x1.R,v0.R,v1.R), hermite(rate,x0.G,x1.G,v0.G,v1.G), hermite(rate,x0.B,x1.B,v0.B,v1.B), hermite(rate,x0.A,x1.A,v0.A,v1.A)); }
			/// <summary>
			/// Bezier interpolation channel by channel; with control points inside 0..1 and rate
			/// inside 0..1 the result stays inside 0..1, because the weights are non-negative and
			/// sum to 1.
			/// </summary>
			public static color_rgb bezier(float rate, ref color_rgb x0, ref color_rgb x1, ref color_rgb x2, ref color_rgb x3){ return new color_rgb(bezier(rate,x0.R,x1.R,x2.R,x3.R), bezier(rate,x0.G,x1.G,x2.G,x3.G), bezier(rate,x0.B,x1.B,x2.B,x3.B)); }
			public static color_argb bezier(float rate, ref color_argb x0, ref color_argb x1, ref color_argb x2, ref color_argb x3){ return new color_argb(bezier(rate,x0.A,x1.A,x2.A,x3.A), bezier(rate,x0.R,x1.R,x2.R,x3.R), bezier(rate,x0.G,x1.G,x2.G,x3.G), bezier(rate,x0.B,x1.B,x2.B,x3.B)); }
			public static color_rgba bezier(float rate, ref color_rgba x0, ref color_rgba x1, ref color_rgba x2, ref color_rgba x3){ return new color_rgba(bezier(rate,x0.R,x1.R,x2.R,x3.R), bezier(rate,x0.G,x1.G,x2.G,x3.G), bezier(rate,x0.B,x1.B,x2.B,x3.B), bezier(rate,x0.A,x1.A,x2.A,x3.A)); }
			#endregion

			#region utility for math.
			/// <summary>
			/// With NaN, a &lt; b is false, so minimum(NaN, 1) returns 1 and minimum(1, NaN)
			/// returns NaN; maximum behaves the same with &gt;.
			/// </summary>
			public static float minimum(float a, float b){ return a < b ? a : b; }
			public static float maximum(float a, float b){ return a > b ? a : b; }
			public static int minimum(int a, int b){ return a < b ? a : b; }
			public static int maximum(int a, int b){ return a > b ? a : b; }
			/// <summary>
			/// Applies the lower bound first, then the upper one: clamp(5,0,3) is 3 and
			/// clamp(-1,0,3) is 0. If min_v exceeds max_v the upper bound wins, so clamp(2,4,3) is
			/// 3.
			/// </summary>
			public static float clamp(float a, float min_v, float max_v){ float v = a > min_v ? a : min_v; return v < max_v ? v : max_v; }
			public static int clamp(int a, int min_v, int max_v){ int v = a > min_v ? a : min_v; return v < max_v ? v : max_v; }
			/// <summary>
			/// Rounds a up to a multiple of align with a bit mask, which only works when align is a
			/// power of two: align(13,8) = (13+7) &amp; ~7 = 16, and align(16,8) stays 16. The
			/// power-of-two condition is not checked.
			/// </summary>
			public static int align(int a, int align){ ML_ASSERT(a >= 1); ML_ASSERT(align != 0); return (a + align - 1) & ~(align - 1); }
			/// <summary>
			/// Both ends are inclusive, so is_between(3,1,3) is true. The debug assert requires min
			/// strictly below max, so equal bounds trip it. Value types are boxed through the
			/// non-generic IComparable.
			/// </summary>
			public static bool is_between<T>(T a, T min, T max) where T : IComparable {
				ML_ASSERT(min.CompareTo(max) < 0);
				if(a.CompareTo(min) < 0){ return false; }else if(a.CompareTo(max) > 0){ return false; }else return true; }
			/// <summary>
			/// Clears the lowest set bit and tests for zero: 8 &amp; 7 is 0, so true; 6 &amp; 5 is
			/// 4, so false. The test also returns true for 0 and, for int, for int.MinValue.
			/// </summary>
			public static bool is_pow2(int a){ return (a & (a - 1)) == 0; }
			public static bool is_pow2(uint a){ return (a & (a - 1)) == 0; }
			public static void swap<T>(ref T a, ref T b){ T c = a; a = b; b = c; }
			/// <summary>
			/// Integer division: 1 for 1, -1 for -1, 0 for any other nonzero value, and
			/// DivideByZeroException for 0. The float overload returns Infinity for 0 instead of
			/// throwing.
			/// </summary>
			public static int inverse(int a){ return 1 / a; }
			public static uint inverse(uint a){ return 1u / a; }
			public static float inverse(float a){ return 1.0f / a; }
			/// <summary>
			/// Integer division truncates toward zero, so division(-7,2) is -3.
			/// </summary>
			public static int division(int a, int b){ return a / b; }
			public static uint division(uint a, uint b){ return a / b; }
			public static float division(float a, float b){ return a / b; }
			/// <summary>
			/// The remainder takes the dividend's sign: residue(-7,3) is -1, and the float overload
			/// gives -1.5 for (-7.5, 2).
			/// </summary>
			public static int residue(int a, int b){ return a % b; }
			public static uint residue(uint a, uint b){ return a % b; }
			public static float residue(float a, float b){ return a % b; }
			/// <summary>
			/// Negation wraps in an unchecked context, so abs(int.MinValue) returns int.MinValue.
			/// </summary>
			public static int abs(int a){ return a < 0 ? -a : a; }
			/// <summary>
			/// -0.0 is not below zero, so it comes back as -0.0; NaN passes through.
			/// </summary>
			public static float abs(float a){ return a < 0 ? -a : a; }
			/// <summary>
			/// A negative input returns NaN.
			/// </summary>
			public static float sqrtf(float a){ return (float)System.Math.Sqrt(a); }
			/// <summary>
			/// 1/sqrt(a) by way of inverse: 4 gives 0.5. The assert rejects zero and negative input
			/// in debug builds.
			/// </summary>
			public static float inverse_sqrtf(float a){ ML_ASSERT(a > 0); return inverse(sqrtf(a)); }
			public static float pow(float a, float b){ return (float)System.Math.Pow(a, b); }
			/// <summary>
			/// Multiplies by degrees per radian, so pi gives about 180.
			/// </summary>
			public static float to_degree(float a){ return a * 57.295776f; }
			/// <summary>
			/// Multiplies by radians per degree, so 90 gives about 1.5707963.
			/// </summary>
			public static float to_radian(float a){ return a * 0.017453292f; }
			public static T expansion_pow<T>(T a){ return a; }
			public static T endian_reverse<T>(T a){ return a; }
			public static void endian_reverse_impl<T>(ref T dst, T src){ dst = src; }
			public static bool is_near_zero(float a, int maxUlps){ return true; }
			public static bool is_near(float a, float b, int maxUlps){ return true; }
			/// <summary>
			/// Rounds up to a power of two. A value that already is one, and 0, which is_pow2 also
			/// accepts, comes back unchanged. Otherwise the loop walks down from the top bit to the
			/// highest set bit and returns the next bit up: 5 (binary 101) finds bit 4 and returns
			/// 8. For inputs above 0x80000000 the shift overflows uint and the result is 0.
			/// </summary>
			public static uint make_forword_pow2(uint a){
				if(is_pow2(a)){ return a; }
				for(uint bit = 0x80000000; bit != 0; bit >>= 1){
					if((a & bit) != 0){ return bit << 1; }
				}
				return a;
			}
			/// <summary>
			/// Scratch vector that receives the cross product; triangle_measure overwrites it on
			/// each call, so it carries nothing between calls.
			/// </summary>
			private static vector3d t_v = new vector3d();
			/// <summary>
			/// Area is half the length of the cross product of two edges. The W differences are
			/// computed, but cross ignores W and writes 0 there, so only x, y and z count. (0,0,0),
			/// (1,0,0), (0,1,0) gives cross (0,0,1) and area 0.5; collinear points give 0.
			/// </summary>
			public static float triangle_measure(vector3d p0, vector3d p1, vector3d p2){
				vector3d edge0 = new vector3d(p1.X - p0.X, p1.Y - p0.Y, p1.Z - p0.Z, p1.W - p0.W);
				vector3d edge1 = new vector3d(p2.X - p0.X, p2.Y - p0.Y, p2.Z - p0.Z, p2.W - p0.W);
				edge0.cross(ref t_v, edge1);
				return t_v.length() * 0.5f;
			}
			#endregion

			#region class ml_stopwatch
			/// <summary>
			/// Starts timing when it is constructed and is meant for a using block: Dispose stops
			/// it and writes the total to the Debug listeners. Counts are Stopwatch ticks, which
			/// run at Stopwatch.Frequency per second, not TimeSpan ticks.
			/// </summary>
			public class ml_stopwatch : IDisposable
			{
				private Stopwatch stopwatch;
				private long laptime;
				private string ei;
				public string Message { get { return this.ei; } set { this.ei = value; } }
				public ml_stopwatch() : this(string.Empty) { }

				public ml_stopwatch(string msg)
				{
				    Message = msg;
				    laptime = 0;
				    stopwatch = new Stopwatch();
				    stopwatch.Start();
				}

				public void LapTime(string msg)
				{
				    // laptime starts at 0, so the first call reports the ticks elapsed since
				    // construction.
				    laptime = stopwatch.ElapsedTicks - laptime;
				    System.Diagnostics.Debug.WriteLine(Message + " - " + msg + " : " + laptime);
				}

				public void Dispose()
				{
				    // Dispose sets stopwatch to null, so LapTime or a second Dispose afterwards
				    // throws NullReferenceException.
				    stopwatch.Stop();
				    System.Diagnostics.Debug.WriteLine(Message + " - Finish : " + stopwatch.ElapsedTicks);
				    stopwatch = null;
				}
			}
			#endregion

			#region decl simpletimer.
			public class simpletimerimpl
			{
				private static long start_                          = 0;
				private static string func_name_;
				public simpletimerimpl(string func_name)
				{
					func_name_ = func_name;
				}
				~simpletimerimpl()
				{
					long end_ = 1;
					long hertz_ = 1;
					string des_ = ((end_ - start_) * 1000 / hertz_).ToString() + func_name_.ToString();
					System.Console.WriteLine(des_);
				}
			}
			public class simpletimer
			{
				private static simpletimerimpl impl;
				public simpletimer(string func_name)
				{
					impl = new simpletimerimpl(func_name);
				}
				~simpletimer()
				{
				}
			}
			#endregion

			#region utility
			public static void ML_DEBUG_MESSAGE(string arg){ System.Console.WriteLine(arg); }
			public static void ML_FLORCE_DEBUG_MESSAGE(string arg){ System.Console.WriteLine(arg); }
			#endregion

			#region c++.
			/// <summary>
			/// The protected constructor lets only derived classes create instances, and the
			/// private copy constructor cannot be reached from outside.
			/// </summary>
			public class noncopyable
			{
				protected noncopyable(){}
				~noncopyable(){}
				private noncopyable(noncopyable id){}
			}
			#endregion

			#region value/type diff
			/// <summary>
			/// Both fields start at offset 0, so writing one reinterprets the same 32 bits as the
			/// other; under IEEE 754 single precision, 1.0f reads back as 0x3F800000.
			/// </summary>
			[StructLayout(LayoutKind.Explicit)]
			public struct float_int
			{
			    [FieldOffset(0)]
			    public float FloatValue;
			    [FieldOffset(0)]
			    public Int32 IntValue;
			}
			#endregion

			#region meta
			public struct int2type<T>
			{
				public enum value{ value = 0 }
			}
			public struct is_float
			{
				public enum Kind{ value = 0 }
			}
			public struct is_float<T>
			{
				public enum Kind{ value = 1 }
			}
			public struct is_interger
			{
				public enum Kind{ value = 0 }
			}
			public struct is_interger<T>
			{
				public enum Kind{ value = 1 }
			}
			public struct is_numeric
			{
				public enum Kind{ value = 0 }
			}
			public struct is_numeric<T>
			{
				public enum Kind{ value = 1 }
			}
			public struct is_pointer
			{
				public enum Kind{ value = 0 }
			}
			public struct is_pointer<T>
			{
				public enum Kind{ value = 1 }
			}
			public struct is_same<T, U>
			{
				public enum Kind{ value = 0 }
			}
			public struct is_signed
			{
				public enum Kind{ value = 0 }
			}
			public struct is_signed<T>
			{
				public enum Kind{ value = 1 }
			}
			public struct is_unsigned
			{
				public enum Kind{ value = 0 }
			}
			public struct is_unsigned<T>
			{
				public enum Kind{ value = 1 }
			}
			#endregion

			#region color
			/// <summary>
			/// Channels live in the Values array and the R, G, B properties index into it. set,
			/// clamp and random_range_rgb change this object in place and return it for chaining.
			/// </summary>
			public class color_rgb
			{
				#region public var
				/// <summary>
				/// Public and replaceable; the properties assume the array holds at least three
				/// elements.
				/// </summary>
				public float[]		Values					= new float[3];
				#endregion

				#region ctor
				public	color_rgb(){}
				public	color_rgb(float r, float g, float b){ set(r,g,b); }
				/// <summary>
				/// Copies channel values instead of sharing c's array, so later changes to either
				/// color do not reach the other.
				/// </summary>
				public	color_rgb(ref color_rgb c){ set(ref c); }
				#endregion

				#region operator
				public color_rgb		@set(float r, float g, float b){ R=r; G=g; B=b; return this; }
				public color_rgb		@set(ref color_rgb c){ R=c.R; G=c.G; B=c.B; return this; }
				/// <summary>
				/// Clamps each channel on its own, with the same min/max rule as MathUtil.clamp.
				/// </summary>
				public color_rgb		clamp(float min, float max){ R=MathUtil.clamp(R,min,max); G=MathUtil.clamp(G,min,max); B=MathUtil.clamp(B,min,max); return this; }
				/// <summary>
				/// Each channel is drawn uniformly from base - range to base + range, in R, G, B
				/// order, so one call advances the generator three times. Results are not clamped.
				/// </summary>
				public color_rgb		random_range_rgb(random r, color_rgb base_, color_rgb range){
					R=r.f32_range(base_.R, range.R); G=r.f32_range(base_.G, range.G); B=r.f32_range(base_.B, range.B); return this; }
				#endregion

				#region property
				public float R { get { return Values[0]; } set { Values[0] = value; } }
				public float G { get { return Values[1]; } set { Values[1] = value; } }
				public float B { get { return Values[2]; } set { Values[2] = value; } }
				#endregion
			}
			/// <summary>
			/// Alpha is stored first, at index 0, followed by R, G, B; the constructor and set take
			/// the same order.
			/// </summary>
			public class color_argb
			{
				#region public var
				public float[]		Values					= new float[4];
				#endregion

				#region ctor
				public	color_argb(){}
				public	color_argb(float a, float r, float g, float b){ set(a,r,g,b); }
				public	color_argb(color_argb c){ set(c); }
				#endregion

				#region operator
				public	color_argb	@set(float a, float r, float g, float b){ A=a; R=r; G=g; B=b; return this; }
				public	color_argb	@set(color_argb c){ R=c.R; G=c.G; B=c.B; A=c.A; return this; }
				public	color_argb	clamp(float min, float max){ A=MathUtil.clamp(A,min,max); R=MathUtil.clamp(R,min,max); G=MathUtil.clamp(G,min,max); B=MathUtil.clamp(B,min,max); return this; }
				/// <summary>
				/// Alpha is set to 1 whatever base_.A is; only R, G and B are randomized.
				/// </summary>
				public color_argb	random_range_rgb(random r, color_argb base_, color_argb range){
					R=r.f32_range(base_.R, range.R); G=r.f32_range(base_.G, range.G); B=r.f32_range(base_.B, range.B); A=1; return this; }
				#endregion

				#region property
				public float A { get { return Values[0]; } set { Values[0] = value; } }
				public float R { get { return Values[1]; } set { Values[1] = value; } }
				public float G { get { return Values[2]; } set { Values[2] = value; } }
				public float B { get { return Values[3]; } set { Values[3] = value; } }
				#endregion
			}
			/// <summary>
			/// Alpha is stored last, at index 3.
			/// </summary>
			public class color_rgba
			{
				#region public var
				public float[]		Values					= new float[4];
				#endregion

				#region ctor
				public	color_rgba(){}
				public	color_rgba(float r, float g, float b, float a){ set(r,g,b,a); }
				public	color_rgba(color_rgba c){ set(c); }
				#endregion

				#region operator
				public	color_rgba	@set(float r, float g, float b, float a){ R=r; G=g; B=b; A=a; return this; }
				public	color_rgba	@set(color_rgba c){ R=c.R; G=c.G; B=c.B; A=c.A; return this; }
				/// <summary>
				/// Scales each channel in place; the scalar overload below applies one factor to
				/// all four channels, alpha included.
				/// </summary>
				public	color_rgba	mul(float r, float g, float b, float a){ R*=r; G*=g; B*=b; A*=a; return this; }
				public	color_rgba	mul(color_rgba c){ return mul(c.R,c.G,c.B,c.A); }
				public	color_rgba	mul(float c){ return mul(c,c,c,c); }
				public	color_rgba	clamp(float min, float max){ R=MathUtil.clamp(R,min,max); G=MathUtil.clamp(G,min,max); B=MathUtil.clamp(B,min,max); A=MathUtil.clamp(A,min,max); return this; }
				public color_rgba	random_range_rgb(random r, color_rgba base_, color_rgba range){
					R=r.f32_range(base_.R, range.R); G=r.f32_range(base_.G, range.G); B=r.f32_range(base_.B, range.B); A=1; return this; }
				#endregion

				#region property
				public float R { get { return Values[0]; } set { Values[0] = value; } }
				public float G { get { return Values[1]; } set { Values[1] = value; } }
				public float B { get { return Values[2]; } set { Values[2] = value; } }
				public float A { get { return Values[3]; } set { Values[3] = value; } }
				/// <summary>
				/// a_ is a second name for the alpha slot, and v_ hands out the live array, so
				/// writing through it changes this color.
				/// </summary>
				public float a_ { get { return Values[3]; } set { Values[3] = value; } }
				public float[] v_ { get { return Values; } }
				#endregion

				#region operator
				/// <summary>
				/// Counts as unit when R, G and B compare equal to zero, whatever the alpha. The
				/// int 0 converts to float, so float.CompareTo(float) runs: -0.0 counts as zero and
				/// NaN does not.
				/// </summary>
				public		bool				is_unit(){ if(R.CompareTo(0) != 0){ return false; }else if(G.CompareTo(0) != 0){ return false; }else if(B.CompareTo(0) != 0){ return false; }else return true; }
				/// <summary>
				/// Exact float comparison of R, G and B only; colors that differ only in alpha are
				/// reported equal.
				/// </summary>
				public		bool				is_equal(color_rgba v){ if(v.R != this.R){ return false; } else if(v.G != this.G){ return false; } else if(v.B != this.B){ return false; } else return true; }
				#endregion

				#region static var
				/// <summary>
				/// The fields are readonly but the objects are mutable, so set, mul or clamp on
				/// White or Black changes the shared value for every user.
				/// </summary>
				public static readonly color_rgba White = new color_rgba(1.0f, 1.0f, 1.0f, 1.0f);
				public static readonly color_rgba Black = new color_rgba(0.0f, 0.0f, 0.0f, 1.0f);
				#endregion
			}
			#endregion

			#region matrix44
			/// <summary>
			/// Holds an XNA Matrix struct in Transform; M&lt;r&gt;&lt;c&gt; maps to XNA's
			/// M(r+1)(c+1). With row vectors, rows 0 to 2 are the basis axes and row 3 (M30..M32)
			/// is the translation.
			/// </summary>
			public class matrix44
			{
				public Matrix Transform;
				/// <summary>
				/// x, y, z and translate pick XNA matrix rows 1 to 4 in set_row and get_row.
				/// </summary>
				public enum row{ x, y, z, translate }
				#region property
			    public float M00 { get { return Transform.M11; } set { Transform.M11 = value; } }
			    public float M01 { get { return Transform.M12; } set { Transform.M12 = value; } }
			    public float M02 { get { return Transform.M13; } set { Transform.M13 = value; } }
			    public float M03 { get { return Transform.M14; } set { Transform.M14 = value; } }
			    public float M10 { get { return Transform.M21; } set { Transform.M21 = value; } }
			    public float M11 { get { return Transform.M22; } set { Transform.M22 = value; } }
			    public float M12 { get { return Transform.M23; } set { Transform.M23 = value; } }
			    public float M13 { get { return Transform.M24; } set { Transform.M24 = value; } }
			    public float M20 { get { return Transform.M31; } set { Transform.M31 = value; } }
			    public float M21 { get { return Transform.M32; } set { Transform.M32 = value; } }
			    public float M22 { get { return Transform.M33; } set { Transform.M33 = value; } }
			    public float M23 { get { return Transform.M34; } set { Transform.M34 = value; } }
			    public float M30 { get { return Transform.M41; } set { Transform.M41 = value; } }
			    public float M31 { get { return Transform.M42; } set { Transform.M42 = value; } }
			    public float M32 { get { return Transform.M43; } set { Transform.M43 = value; } }
			    public float M33 { get { return Transform.M44; } set { Transform.M44 = value; } }
				/// <summary>
				/// Writes in row-major order, so array16[12..14] receive the translation; the array
				/// needs at least 16 elements.
				/// </summary>
				public void ToArray(ref float[] array16)
				{
					array16[0] = this.M00;
					array16[1] = this.M01;
					array16[2] = this.M02;
					array16[3] = this.M03;
					array16[4] = this.M10;
					array16[5] = this.M11;
					array16[6] = this.M12;
					array16[7] = this.M13;
					array16[8] = this.M20;
					array16[9] = this.M21;
					array16[10] = this.M22;
					array16[11] = this.M23;
					array16[12] = this.M30;
					array16[13] = this.M31;
					array16[14] = this.M32;
					array16[15] = this.M33;
				}
				#endregion

				#region public function
				/// <summary>
				/// Matrix is a struct, so this copies all sixteen values and the two instances stay
				/// independent.
				/// </summary>
				public	matrix44(matrix44 v){ Transform = v.Transform; }
				#endregion

				#region public function
				public matrix44(ref Matrix v){ Transform = v;}
				/// <summary>
				/// Transform starts zeroed as a default struct; setting the diagonal to 1 gives the
				/// identity.
				/// </summary>
				public matrix44(){ M00 = 1; M11 = 1; M22 = 1; M33 = 1; }
				public matrix44		Clone(){ return new matrix44(ref Transform); }
				/// <summary>
				/// Replaces only the translation row and forces M33 to 1, keeping rotation and
				/// scale; add_translate and sub_translate offset the current translation instead.
				/// </summary>
				public matrix44		set_translate(float x, float y, float z){ M30 = x; M31 = y; M32 = z; M33 = 1.0f; return this; }
				public matrix44		add_translate(float x, float y, float z){ M30 += x; M31 += y; M32 += z; M33 = 1.0f; return this; }
				public matrix44		sub_translate(float x, float y, float z){ M30 -= x; M31 -= y; M32 -= z; M33 = 1.0f; return this; }
				/// <summary>
				/// Resets the whole matrix to identity first, so any rotation or translation is
				/// dropped: set_scale(2,3,4) gives diag(2,3,4,1).
				/// </summary>
				public matrix44		set_scale(float x, float y, float z){ Transform = Matrix.Identity; Transform.M11 = x; Transform.M22 = y; Transform.M33 = z;  return this; }
				/// <summary>
				/// A zero angle returns the matrix unchanged without calling the trig functions; a
				/// rotation by 0 would give the same values anyway.
				/// </summary>
				public matrix44		mul_rot_x(float r){ if(r != 0){ mul_rot_x_nozero(r); } return this; }
				public matrix44		mul_rot_y(float r){ if(r != 0){ mul_rot_y_nozero(r); } return this; }
				public matrix44		mul_rot_z(float r){ if(r != 0){ mul_rot_z_nozero(r); } return this; }
				/// <summary>
				/// Copies the translation row into result, M33 included as W.
				/// </summary>
				public void translate(ref vector3d result){ result.@set(M30,M31,M32,M33); }
				/// <summary>
				/// Writes all four components including W. An out-of-range value asserts in debug
				/// builds and otherwise changes nothing.
				/// </summary>
				public void set_row(row row, vector3d v){
					switch(row){
						case row.x: Transform.M11 = v.X;  Transform.M12 = v.Y;  Transform.M13 = v.Z;  Transform.M14 = v.W; break;
						case row.y: Transform.M21 = v.X;  Transform.M22 = v.Y;  Transform.M23 = v.Z;  Transform.M24 = v.W; break;
						case row.z: Transform.M31 = v.X;  Transform.M32 = v.Y;  Transform.M33 = v.Z;  Transform.M34 = v.W; break;
						case row.translate: Transform.M41 = v.X;  Transform.M42 = v.Y;  Transform.M43 = v.Z;  Transform.M44 = v.W; break;
						default: //invalid.
							ML_ASSERT_MESSAGE(false, "ERROR : OVER RANGE");
							break;
					}
				}
				/// <summary>
				/// Fills the caller's result and returns that same object. An out-of-range value
				/// returns the shared vector3d.Zero, and changing that object changes Zero for
				/// every user.
				/// </summary>
				public vector3d get_row(ref vector3d result, row row){
					switch(row){
						case row.x: result.@set(Transform.M11 , Transform.M12 , Transform.M13 , Transform.M14); break;
						case row.y: result.@set(Transform.M21 , Transform.M22 , Transform.M23 , Transform.M24); break;
						case row.z: result.@set(Transform.M31 , Transform.M32 , Transform.M33 , Transform.M34); break;
						case row.translate: result.@set(Transform.M41 , Transform.M42 , Transform.M43 , Transform.M44); break;
						default: //invalid.
							ML_ASSERT_MESSAGE(false, "ERROR : OVER RANGE");
							return vector3d.Zero;
					}
					return result;
				}
			    /// <summary>
			    /// get_row loads the row into result, normalize scales its x, y, z to unit length
			    /// while keeping W, and set_row writes it back, so result ends up holding the
			    /// normalized row.
			    /// </summary>
			    public void normalize_row(ref vector3d result, row row){ set_row(row, get_row(ref result, row).normalize()); }
				/// <summary>
				/// Replaces the whole Transform with XNA's off-center orthographic projection.
				/// </summary>
				public void orthographic(float left, float right, float bottom, float top, float zNear, float zFar)
				{
					Matrix.CreateOrthographicOffCenter(left, right, bottom, top, zNear, zFar, out Transform);
				}
				/// <summary>
				/// Arguments are row-major: m&lt;row&gt;&lt;col&gt; lands in XNA field
				/// M(row+1)(col+1).
				/// </summary>
				public matrix44(float m00, float m01, float m02, float m03, float m10, float m11, float m12, float m13, float m20, float m21, float m22, float m23, float m30, float m31, float m32, float m33)
				{
				    Transform.M11 = m00;
				    Transform.M12 = m01;
				    Transform.M13 = m02;
				    Transform.M14 = m03;
				    Transform.M21 = m10;
				    Transform.M22 = m11;
				    Transform.M23 = m12;
				    Transform.M24 = m13;
				    Transform.M31 = m20;
				    Transform.M32 = m21;
				    Transform.M33 = m22;
				    Transform.M34 = m23;
				    Transform.M41 = m30;
				    Transform.M42 = m31;
				    Transform.M43 = m32;
				    Transform.M44 = m33;
				}
				public void	set(float m00, float m01, float m02, float m03, float m10, float m11, float m12, float m13, float m20, float m21, float m22, float m23, float m30, float m31, float m32, float m33)
				{
				    Transform.M11 = m00;
				    Transform.M12 = m01;
				    Transform.M13 = m02;
				    Transform.M14 = m03;
				    Transform.M21 = m10;
				    Transform.M22 = m11;
				    Transform.M23 = m12;
				    Transform.M24 = m13;
				    Transform.M31 = m20;
				    Transform.M32 = m21;
				    Transform.M33 = m22;
				    Transform.M34 = m23;
				    Transform.M41 = m30;
				    Transform.M42 = m31;
				    Transform.M43 = m32;
				    Transform.M44 = m33;
				}
				public void set(matrix44 m){ Transform = m.Transform; }
				public void set(ref Matrix m){ Transform = m; }

				/// <summary>
				/// Writes the first three rows and leaves the translation row untouched.
				/// </summary>
				public void set43(float m00, float m01, float m02, float m03, float m10, float m11, float m12, float m13, float m20, float m21, float m22, float m23)
				{
				    Transform.M11 = m00;
				    Transform.M12 = m01;
				    Transform.M13 = m02;
				    Transform.M14 = m03;
				    Transform.M21 = m10;
				    Transform.M22 = m11;
				    Transform.M23 = m12;
				    Transform.M24 = m13;
				    Transform.M31 = m20;
				    Transform.M32 = m21;
				    Transform.M33 = m22;
				    Transform.M34 = m23;
				}
				/// <summary>
				/// Writes only the upper-left 3x3 block, so the fourth column of rows 0 to 2 and
				/// the whole translation row keep their values.
				/// </summary>
				public void set33(float m00, float m01, float m02, float m10, float m11, float m12, float m20, float m21, float m22){
				    Transform.M11 = m00;
				    Transform.M12 = m01;
				    Transform.M13 = m02;
				    Transform.M21 = m10;
				    Transform.M22 = m11;
				    Transform.M23 = m12;
				    Transform.M31 = m20;
				    Transform.M32 = m21;
				    Transform.M33 = m22;
				}

				public void set_unit(){ Transform = Matrix.Identity; }
				/// <summary>
				/// Resets rows 0 to 2 to identity rows and keeps the translation row; set_unit33
				/// below also keeps the fourth column.
				/// </summary>
				public void set_unit43()
				{
					Transform.M11 = Transform.M22 = Transform.M33 = 1.0f;
					Transform.M12 = Transform.M13 = Transform.M14 = 
						Transform.M21 = Transform.M23 = Transform.M24 = 
						Transform.M31 = Transform.M32 = Transform.M34 = 0.0f;
				}
				public void set_unit33()
				{
					Transform.M11 = Transform.M22 = Transform.M33 = 1.0f;
					Transform.M12 = Transform.M13 = Transform.M21 = Transform.M23 = Transform.M31 = Transform.M32 = 0.0f;
				}
				/// <summary>
				/// Overwrites rows 0 to 2 with a rotation about X and keeps the translation row. r
				/// = 0 takes the identity shortcut, which matches cos 1 and sin 0. With r = pi/2,
				/// row y becomes about (0,0,1,0), so the Y axis maps to +Z.
				/// </summary>
				public matrix44		set_rot_x(float r){
					if(r == 0){ set_unit43(); }
					else
					{
						float sin = 0.0f, cos = 0.0f; MathUtil.sin_cos(r, ref sin, ref cos);
						M00 =	1;		M01 =		0;		M02 =		0;		M03 =		0;
						M10 =	0;		M11 =		cos;	M12 =		sin;	M13 =		0;
						M20 =	0;		M21 =		-sin;	M22 =		cos;	M23 =		0;
					}
					return this;
				}
				/// <summary>
				/// Row x is (cos, 0, -sin), so with r = pi/2 the X axis maps to about (0,0,-1).
				/// </summary>
				public matrix44		set_rot_y(float r){
					if(r == 0){ set_unit43(); }
					else
					{
						float sin = 0.0f, cos = 0.0f; MathUtil.sin_cos(r, ref sin, ref cos);
						M00 =	cos;	M01 =		0;		M02 =		-sin;	M03 =		0;
						M10 =	0;		M11 =		1;		M12 =		0;      M13 =		0;
						M20 =	sin;	M21 =		0;		M22 =		cos;	M23 =		0;
					}
					return this;
				}
				/// <summary>
				/// Row x is (cos, sin, 0), so with r = pi/2 the X axis maps to about (0,1,0); for a
				/// unit axis, set_rot_axis reduces to this matrix.
				/// </summary>
				public matrix44		set_rot_z(float r){
					if(r == 0){ set_unit43(); }
					else
					{
						float sin = 0.0f, cos = 0.0f; MathUtil.sin_cos(r, ref sin, ref cos);
						M00 =	cos;	M01 =		sin;	M02 =		0;		M03 =		0;
						M10 =	-sin;	M11 =		cos;	M12 =		0;		M13 =		0;
						M20 =	0;		M21 =		0;		M22 =		1;		M23 =		0;
					}
					return this;
				}
				/// <summary>
				/// Right-multiplies the upper 3x3 by an X rotation, so with row vectors this matrix
				/// is applied first and the rotation second; the translation row is not rotated.
				/// Column 1's new values go to temporaries because the new column 2 still needs the
				/// old column 1, and they are written back only at the end.
				/// </summary>
				public matrix44		mul_rot_x_nozero(float r){
					float sin = 0.0f, cos = 0.0f; MathUtil.sin_cos(r, ref sin, ref cos);
					float m01=cos*this.M01+-sin*this.M02;
					M02=sin*this.M01+cos*this.M02;
					float m11=cos*this.M11+-sin*this.M12;
					M12=sin*this.M11+cos*this.M12;
					float m21=cos*this.M21+-sin*this.M22;
					M22=sin*this.M21+cos*this.M22;
					this.M01=m01;
					this.M11=m11;
					this.M21=m21;
					return this;
				}
				/// <summary>
				/// The same pattern for Y: new column 0 = cos*col0 + sin*col2 and new column 2 =
				/// -sin*col0 + cos*col2, with column 0 held in temporaries until column 2 is done.
				/// </summary>
				public matrix44		mul_rot_y_nozero(float r){
					float sin = 0.0f, cos = 0.0f; MathUtil.sin_cos(r, ref sin, ref cos);
					float m00=cos*this.M00+sin*this.M02;
					M02=-sin*this.M00+cos*this.M02;
					float m10=cos*this.M10+sin*this.M12;
					M12=-sin*this.M10+cos*this.M12;
					float m20=cos*this.M20+sin*this.M22;
					M22=-sin*this.M20+cos*this.M22;
					this.M00=m00;
					this.M10=m10;
					this.M20=m20;
					return this;
				}
				/// <summary>
				/// The same pattern for Z: columns 0 and 1 are mixed, and column 0 is held until
				/// column 1 has been computed from the old values.
				/// </summary>
				public matrix44		mul_rot_z_nozero(float r){
					float sin = 0.0f, cos = 0.0f; MathUtil.sin_cos(r, ref sin, ref cos);
					float m00=cos*this.M00+-sin*this.M01;
					M01=sin*this.M00+cos*this.M01;
					float m10=cos*this.M10+-sin*this.M11;
					M11=sin*this.M10+cos*this.M11;
					float m20=cos*this.M20+-sin*this.M21;
					M21=sin*this.M20+cos*this.M21;
					this.M00=m00;
					this.M10=m10;
					this.M20=m20;
					return this;
				}
				/// <summary>
				/// Applies X, then Y, then Z as successive right multiplications, so a row vector
				/// is rotated about X first; each zero angle is skipped. The other five methods
				/// only change the order.
				/// </summary>
				public matrix44		mul_rot_xyz(float x, float y, float z){ return mul_rot_x(x).mul_rot_y(y).mul_rot_z(z); }
				public matrix44		mul_rot_xzy(float x, float y, float z){ return mul_rot_x(x).mul_rot_z(z).mul_rot_y(y); }
				public matrix44		mul_rot_yxz(float x, float y, float z){ return mul_rot_y(y).mul_rot_x(x).mul_rot_z(z); }
				public matrix44		mul_rot_yzx(float x, float y, float z){ return mul_rot_y(y).mul_rot_z(z).mul_rot_x(x); }
				public matrix44		mul_rot_zxy(float x, float y, float z){ return mul_rot_z(z).mul_rot_x(x).mul_rot_y(y); }
				public matrix44		mul_rot_zyx(float x, float y, float z){ return mul_rot_z(z).mul_rot_y(y).mul_rot_x(x); }
				/// <summary>
				/// Sets this to this * m through XNA's Matrix.Multiply.
				/// </summary>
				public matrix44		mul(matrix44 m){ return mul(this, m); }
				/// <summary>
				/// Multiplies only the upper-left 3x3 blocks and leaves the fourth row and column
				/// as they were. Results go to work first because each output element reads
				/// original values of this that the loop would otherwise have overwritten.
				/// </summary>
				public matrix44		mul33(matrix44 m)
				{
					Matrix work = new Microsoft.Xna.Framework.Matrix();
					work.M11 = this.Transform.M11 * m.Transform.M11 + this.Transform.M12 * m.Transform.M21 + this.Transform.M13 * m.Transform.M31;
					work.M12 = this.Transform.M11 * m.Transform.M12 + this.Transform.M12 * m.Transform.M22 + this.Transform.M13 * m.Transform.M32;
					work.M13 = this.Transform.M11 * m.Transform.M13 + this.Transform.M12 * m.Transform.M23 + this.Transform.M13 * m.Transform.M33;
					work.M21 = this.Transform.M21 * m.Transform.M11 + this.Transform.M22 * m.Transform.M21 + this.Transform.M23 * m.Transform.M31;
					work.M22 = this.Transform.M21 * m.Transform.M12 + this.Transform.M22 * m.Transform.M22 + this.Transform.M23 * m.Transform.M32;
					work.M23 = this.Transform.M21 * m.Transform.M13 + this.Transform.M22 * m.Transform.M23 + this.Transform.M23 * m.Transform.M33;
					work.M31 = this.Transform.M31 * m.Transform.M11 + this.Transform.M32 * m.Transform.M21 + this.Transform.M33 * m.Transform.M31;
					work.M32 = this.Transform.M31 * m.Transform.M12 + this.Transform.M32 * m.Transform.M22 + this.Transform.M33 * m.Transform.M32;
					work.M33 = this.Transform.M31 * m.Transform.M13 + this.Transform.M32 * m.Transform.M23 + this.Transform.M33 * m.Transform.M33;
					this.Transform.M11 = work.M11;
					this.Transform.M12 = work.M12;
					this.Transform.M13 = work.M13;
					this.Transform.M21 = work.M21;
					this.Transform.M22 = work.M22;
					this.Transform.M23 = work.M23;
					this.Transform.M31 = work.M31;
					this.Transform.M32 = work.M32;
					this.Transform.M33 = work.M33;
					return this;
				}
				/// <summary>
				/// Stores s * d in this; with row vectors, s is applied before d.
				/// </summary>
				public matrix44		mul(matrix44 s, matrix44 d){
					Matrix.Multiply(ref s.Transform, ref d.Transform, out Transform);
					return this;
				}
				public matrix44		mul_restrict(matrix44 s, matrix44 d){
					Matrix.Multiply(ref s.Transform, ref d.Transform, out Transform);
					return this;
				}
				/// <summary>
				/// Computes the 3x3 product of s and d into this and keeps this's fourth row and
				/// column.
				/// </summary>
				public matrix44		mul33(matrix44 s, matrix44 d)
				{
					Matrix work = new Microsoft.Xna.Framework.Matrix();
					work.M11 = s.Transform.M11 * d.Transform.M11 + s.Transform.M12 * d.Transform.M21 + s.Transform.M13 * d.Transform.M31;
					work.M12 = s.Transform.M11 * d.Transform.M12 + s.Transform.M12 * d.Transform.M22 + s.Transform.M13 * d.Transform.M32;
					work.M13 = s.Transform.M11 * d.Transform.M13 + s.Transform.M12 * d.Transform.M23 + s.Transform.M13 * d.Transform.M33;
					work.M21 = s.Transform.M21 * d.Transform.M11 + s.Transform.M22 * d.Transform.M21 + s.Transform.M23 * d.Transform.M31;
					work.M22 = s.Transform.M21 * d.Transform.M12 + s.Transform.M22 * d.Transform.M22 + s.Transform.M23 * d.Transform.M32;
					work.M23 = s.Transform.M21 * d.Transform.M13 + s.Transform.M22 * d.Transform.M23 + s.Transform.M23 * d.Transform.M33;
					work.M31 = s.Transform.M31 * d.Transform.M11 + s.Transform.M32 * d.Transform.M21 + s.Transform.M33 * d.Transform.M31;
					work.M32 = s.Transform.M31 * d.Transform.M12 + s.Transform.M32 * d.Transform.M22 + s.Transform.M33 * d.Transform.M32;
					work.M33 = s.Transform.M31 * d.Transform.M13 + s.Transform.M32 * d.Transform.M23 + s.Transform.M33 * d.Transform.M33;
					this.Transform.M11 = work.M11;
					this.Transform.M12 = work.M12;
					this.Transform.M13 = work.M13;
					this.Transform.M21 = work.M21;
					this.Transform.M22 = work.M22;
					this.Transform.M23 = work.M23;
					this.Transform.M31 = work.M31;
					this.Transform.M32 = work.M32;
					this.Transform.M33 = work.M33;
					return this;
				}
				/// <summary>
				/// Rotation by r radians about axis v. The axis is not normalized here, so v must
				/// be unit length to get a pure rotation. Rows 0 to 2 are overwritten and the
				/// translation row is kept. With v = (0,0,1), M00 = cos, M01 = sin and M10 = -sin,
				/// the same as set_rot_z.
				/// </summary>
				public matrix44 set_rot_axis(float r, vector3d v)
				{
					float sin = 0.0f, cos = 0.0f; MathUtil.sin_cos(r, ref sin, ref cos);
				    float invc = 1 - cos;
				    float invcx = invc * v.X;
				    float invcy = invc * v.Y;
				    float invcz = invc * v.Z;
				    float xs = v.X * sin;
				    float ys = v.Y * sin;
				    float zs = v.Z * sin;

				    M00 = (invcx * v.X) + cos;
				    M01 = (invcy * v.X) + zs;
				    M02 = (invcz * v.X) - ys;
				    M03 = 0;

				    M10 = (invcx * v.Y) - zs;
				    M11 = (invcy * v.Y) + cos;
				    M12 = (invcz * v.Y) + xs;
				    M13 = 0;

				    M20 = (invcx * v.Z) + ys;
				    M21 = (invcy * v.Z) - xs;
				    M22 = (invcz * v.Z) + cos;
				    M23 = 0;

					return this;
				}
				/// <summary>
				/// These vector overloads take X, Y and Z and ignore the vector's W.
				/// </summary>
				public matrix44	set_translate(vector3d v){ return set_translate(v.X,v.Y,v.Z); }
				public matrix44	add_translate(vector3d v){ return add_translate(v.X,v.Y,v.Z); }
				public matrix44	sub_translate(vector3d v){ return sub_translate(v.X,v.Y,v.Z); }
				public matrix44	set_scale(vector3d v){ return set_scale(v.X,v.Y,v.Z); }
				public matrix44	mul_rot_xyz(vector3d v){ return mul_rot_xyz(v.X,v.Y,v.Z); }
				public matrix44	mul_rot_xzy(vector3d v){ return mul_rot_xzy(v.X,v.Y,v.Z); }
				public matrix44	mul_rot_yxz(vector3d v){ return mul_rot_yxz(v.X,v.Y,v.Z); }
				public matrix44	mul_rot_yzx(vector3d v){ return mul_rot_yzx(v.X,v.Y,v.Z); }
				public matrix44	mul_rot_zxy(vector3d v){ return mul_rot_zxy(v.X,v.Y,v.Z); }
				public matrix44	mul_rot_zyx(vector3d v){ return mul_rot_zyx(v.X,v.Y,v.Z); }
			    /// <summary>
			    /// Length of each of rows 0 to 2, fourth column included, returned in x, y, z with
			    /// W set to 1: after set_scale(2,3,4) the result is (2,3,4,1).
			    /// </summary>
			    public vector3d row_length(ref vector3d result)
				{ result.@set(
					(float)Math.Sqrt(Transform.M11*Transform.M11 + Transform.M12*Transform.M12 + Transform.M13*Transform.M13 + Transform.M14*Transform.M14),
					(float)Math.Sqrt(Transform.M21*Transform.M21 + Transform.M22*Transform.M22 + Transform.M23*Transform.M23 + Transform.M24*Transform.M24),
					(float)Math.Sqrt(Transform.M31*Transform.M31 + Transform.M32*Transform.M32 + Transform.M33*Transform.M33 + Transform.M34*Transform.M34), 1);
				  return result; }
			    /// <summary>
			    /// Same sums without the square root, which is cheaper when only comparing lengths.
			    /// </summary>
			    public vector3d row_length_sq(ref vector3d result)
				{ result.@set(
					(Transform.M11*Transform.M11 + Transform.M12*Transform.M12 + Transform.M13*Transform.M13 + Transform.M14*Transform.M14),
					(Transform.M21*Transform.M21 + Transform.M22*Transform.M22 + Transform.M23*Transform.M23 + Transform.M24*Transform.M24),
					(Transform.M31*Transform.M31 + Transform.M32*Transform.M32 + Transform.M33*Transform.M33 + Transform.M34*Transform.M34), 1);
				  return result; }
			    /// <summary>
			    /// set_length rescales only x, y, z of the row, so the row's fourth component is
			    /// kept; an all-zero row is left unchanged.
			    /// </summary>
			    public void set_row_length(ref vector3d result, row row, float value){ vector3d v = get_row(ref result, row).set_length(value); set_row(row, v); }
				/// <summary>
				/// Swaps each off-diagonal pair once, transposing the full 4x4 in place.
				/// </summary>
				public matrix44	transpose(){ MathUtil.swap(ref Transform.M12, ref Transform.M21); MathUtil.swap(ref Transform.M13, ref Transform.M31); MathUtil.swap(ref Transform.M14, ref Transform.M41); MathUtil.swap(ref Transform.M23, ref Transform.M32); MathUtil.swap(ref Transform.M24, ref Transform.M42); MathUtil.swap(ref Transform.M34, ref Transform.M43); return this; }
				public matrix44	inverse(){ Matrix.Invert(ref Transform, out Transform); return this; }
				/// <summary>
				/// Inverts a matrix whose upper 3x3 is a pure rotation: the rotation is transposed,
				/// and the translation becomes -t times the transposed rotation. Identity rotation
				/// with translation (1,2,3) gives (-1,-2,-3). Scale or shear in the 3x3 gives a
				/// wrong result, and the fourth column is assumed to be 0,0,0,1.
				/// </summary>
				public matrix44 inverse_ortho()
				{
					MathUtil.swap(ref Transform.M12, ref Transform.M21);
					MathUtil.swap(ref Transform.M13, ref Transform.M31);
					MathUtil.swap(ref Transform.M23, ref Transform.M32);
					// The old translation is saved because the lines below overwrite M30..M32
					// while still needing every original component; they read M00..M22 after the
					// swaps above.
					float tx = M30, ty = M31, tz = M32;
					M30 = -(tx*M00 + ty*M10 + tz*M20);
	                M31 = -(tx*M01 + ty*M11 + tz*M21);
	                M32 = -(tx*M02 + ty*M12 + tz*M22);
					return this;
				}
				/// <summary>
				/// Only x, y and z of each vector are passed to XNA's CreateLookAt, which replaces
				/// the whole Transform.
				/// </summary>
				public void	lookat_r(vector3d eye, vector3d at, vector3d upDir){
					var eye_ = new Vector3(eye.Xyzw.X, eye.Xyzw.Y, eye.Xyzw.Z);
					var at_ = new Vector3(at.Xyzw.X, at.Xyzw.Y, at.Xyzw.Z);
					var upDir_ = new Vector3(upDir.Xyzw.X, upDir.Xyzw.Y, upDir.Xyzw.Z);
					Matrix.CreateLookAt(ref eye_, ref at_, ref upDir_, out this.Transform);
				}
				public void	lookat_l(vector3d eye, vector3d at, vector3d upDir){
					var eye_ = new Vector3(eye.Xyzw.X, eye.Xyzw.Y, eye.Xyzw.Z);
					var at_ = new Vector3(at.Xyzw.X, at.Xyzw.Y, at.Xyzw.Z);
					var upDir_ = new Vector3(upDir.Xyzw.X, upDir.Xyzw.Y, upDir.Xyzw.Z);
					Matrix.CreateLookAt(ref eye_, ref at_, ref upDir_, out this.Transform);
				}
			    /// <summary>
			    /// field_of_view is given in degrees and converted to radians for XNA; the whole
			    /// Transform is replaced.
			    /// </summary>
			    public void	perspectivefov_r(float field_of_view, float aspect, float near_clip, float far_clip){ 
					Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(field_of_view), aspect, near_clip, far_clip, out this.Transform);
				}
			    public void	perspectivefov_l(float field_of_view, float aspect, float near_clip, float far_clip){ 
					Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(field_of_view), aspect, near_clip, far_clip, out this.Transform);
				}
				#endregion

				#region static var
				/// <summary>
				/// Shared mutable instances: changing Unit through any mutating method changes it
				/// for every user. InversedUnit is the inverse of the identity, computed once at
				/// type initialization.
				/// </summary>
				public static readonly matrix44 Unit = new matrix44();
				public static readonly matrix44 InversedUnit = new matrix44().inverse();
				#endregion
			}
			#region decl detail_matrix44
			public class detail_matrix44
			{
				public struct Matrix16Values
				{
					public float M00;
					public float M01;
					public float M02;
					public float M03;
					public float M10;
					public float M11;
					public float M12;
					public float M13;
					public float M20;
					public float M21;
					public float M22;
					public float M23;
					public float M30;
					public float M31;
					public float M32;
					public float M33;
				}
				[StructLayout(LayoutKind.Explicit)]
				public struct detail
				{
					[FieldOffset(0)]public Matrix16Values Elements;
					[FieldOffset(64)]public float[,] Grid;					
					[FieldOffset(72)]public float[] Flat;
				}
			}
			#endregion
			#endregion

			#region singleton<T>
			/// <summary>
			/// instance_ is created when the type initializes: value types, whose default is
			/// non-null, get default(T), and reference types get new T(). initialize builds a fresh
			/// instance, so references taken earlier keep the old object.
			/// </summary>
			public class singleton<T> : noncopyable where T : new()
			{
				#region decl data.
				enum data
				{
					instance_size = 1
				}
				#endregion
				#region ctor
				private static T instance_ = (default(T) != null) ? default(T) : new T();
				#endregion
				#region public function
				public static void		initialize(){ instance_ = (default(T) != null) ? default(T) : new T(); }
				public static void		finalize(){}
				public static T			instance(){ return instance_; }
				#endregion
			}
			#endregion

			#region vector3d
			/// <summary>
			/// Wraps a Vector4 whose W acts as a homogeneous coordinate. Most arithmetic touches
			/// only x, y and z, while dot, length, distance, negative and is_equal include W.
			/// </summary>
			public class vector3d
			{
			    #region public vars
			    public			Vector4 Xyzw							= new Vector4();
			    #endregion

				#region ctor
			    /// <summary>
			    /// A default vector is (0,0,0,1), which is what is_unit tests for.
			    /// </summary>
			    public			vector3d(){ Xyzw.W = 1.0f; }
			    public			vector3d(float x, float y, float z, float w){ set(x,y,z,w); }
				public			vector3d(vector3d v){ set(v); }
				public			vector3d(ref Vector4 v){ Xyzw = v; }
				/// <summary>
				/// Vector4 is a struct, so the clone gets its own copy of all four components.
				/// </summary>
				public			vector3d	Clone(){ return new vector3d(ref Xyzw); }

				#endregion
				
				#region operator
			    public			void				set(float x, float y, float z, float w){ Xyzw.X=x; Xyzw.Y=y; Xyzw.Z=z; Xyzw.W=w; }
			    public			void				set(vector3d v){ Xyzw = v.Xyzw; }
			    public			void				set(ref Vector4 v){ Xyzw = v; }
			    /// <summary>
			    /// (3,4,0,1) becomes (0.6,0.8,0,1).
			    /// </summary>
			    public			vector3d			normalize(){ float w = Xyzw.W; Xyzw.W = 0; Xyzw.Normalize(); Xyzw.W = w; return this; }	// x,y,z only (w is not a direction component)
			    /// <summary>
			    /// The inputs are copied into new Vector3 values before ov is assigned, so ov may
			    /// be this or v, and W is set to 0. UnitX crossed with UnitY gives (0,0,1,0).
			    /// </summary>
			    public			void				cross(ref vector3d ov, vector3d v){ ov.Xyzw = new Vector4(Vector3.Cross(new Vector3(X, Y, Z), new Vector3(v.X, v.Y, v.Z)), 0); }	// x,y,z の外積
			    /// <summary>
			    /// All four components count: (1,0,0,1) dot (0,1,0,1) is 1, not 0.
			    /// </summary>
			    public			float				dot(vector3d v){ return Vector4.Dot(Xyzw, v.Xyzw); }
			    /// <summary>
			    /// W counts here too, so a default (0,0,0,1) has length 1 and (3,4,0,1) has length
			    /// sqrt(26).
			    /// </summary>
			    public			float				length(){ return Xyzw.Length(); }
			    public			float				length_sq(){ return Xyzw.LengthSquared(); }
			    /// <summary>
			    /// Scales x, y, z to length l and leaves W alone: (3,4,0,w) with l = 10 becomes
			    /// (6,8,0,w). A zero vector is left unchanged, which keeps inverse_sqrtf from
			    /// getting 0.
			    /// </summary>
			    public			vector3d			set_length(float l){
				  float length_sq = Xyzw.X*Xyzw.X + Xyzw.Y*Xyzw.Y + Xyzw.Z*Xyzw.Z;
					if(length_sq > 0){
					  float mul = l * MathUtil.inverse_sqrtf(length_sq);
					  this.Xyzw.X *= mul;
					  this.Xyzw.Y *= mul;
					  this.Xyzw.Z *= mul;
					}
					return this;
				}
			    /// <summary>
			    /// Includes the W difference, so points that differ only in W are still apart.
			    /// </summary>
			    public			float				distance(vector3d v){ return Vector4.Distance(Xyzw, v.Xyzw); }
			    public			float				distance_sq(vector3d v){ return Vector4.DistanceSquared(Xyzw, v.Xyzw); }
			    /// <summary>
			    /// All four components are negated, so (1,2,3,1) becomes (-1,-2,-3,-1).
			    /// </summary>
			    public			vector3d			negative(){ Xyzw = Vector4.Negate(Xyzw); return this; }
			    public			vector3d			negative(vector3d v){ Xyzw = Vector4.Negate(v.Xyzw); return this; }
			    public			vector3d			set_unit(){ Xyzw = Vector4.UnitW; return this; }

			    /// <summary>
			    /// Treats z as 0 and transforms only x and y by rows 0 and 1, then forces W to 1; x
			    /// and y are saved first because both outputs need the old values.
			    /// </summary>
			    public			vector3d			 mul33xy(matrix44 m)
				{
				    var tx=Xyzw.X;
				    var ty=Xyzw.Y;
				    Xyzw.X=tx*m.M00+ty*m.M10;
				    Xyzw.Y=tx*m.M01+ty*m.M11;
				    Xyzw.Z=tx*m.M02+ty*m.M12;
				    Xyzw.W=1;
				    return this;
			    }
			    /// <summary>
			    /// Applies only the 3x3 part, so translation is ignored, and sets W to 1. The
			    /// inputs are copied to locals first, so v may be this.
			    /// </summary>
			    public			vector3d			 mul33(vector3d v, matrix44 m)
				{
				    var tx=v.Xyzw.X;
				    var ty=v.Xyzw.Y;
				    var tz=v.Xyzw.Z;
				    Xyzw.X=tx*m.M00+ty*m.M10+tz*m.M20;
				    Xyzw.Y=tx*m.M01+ty*m.M11+tz*m.M21;
				    Xyzw.Z=tx*m.M02+ty*m.M12+tz*m.M22;
				    Xyzw.W=1;
				    return this;
			    }
			    /// <summary>
			    /// Full row-vector times 4x4 product using v's own W: W = 1 adds the translation
			    /// and W = 0 treats the vector as a direction. Locals allow v to be this.
			    /// </summary>
			    public			vector3d			mul(vector3d v,matrix44 m)
				{
				    var tx=v.Xyzw.X;
				    var ty=v.Xyzw.Y;
				    var tz=v.Xyzw.Z;
				    var rw=v.Xyzw.W;
				    Xyzw.X=tx*m.M00+ty*m.M10+tz*m.M20+rw*m.M30;
				    Xyzw.Y=tx*m.M01+ty*m.M11+tz*m.M21+rw*m.M31;
				    Xyzw.Z=tx*m.M02+ty*m.M12+tz*m.M22+rw*m.M32;
				    Xyzw.W=tx*m.M03+ty*m.M13+tz*m.M23+rw*m.M33;
				    return this;
			    }
			    public			vector3d			 mul33(matrix44 m){ return mul33(this,m); }
			    public			vector3d			mul(matrix44 m){ return mul(this,m); }
			    /// <summary>
			    /// Treats the input W as 1 whatever v.W is, and computes the output W. The lines
			    /// read v directly while writing this, so v must be a different object from this,
			    /// or later lines would read an X, Y or Z that an earlier line already replaced.
			    /// </summary>
			    public			vector3d			mulw1(vector3d v, matrix44 m)
				{
				    Xyzw.X=v.Xyzw.X*m.M00+v.Xyzw.Y*m.M10+v.Xyzw.Z*m.M20+m.M30;
				    Xyzw.Y=v.Xyzw.X*m.M01+v.Xyzw.Y*m.M11+v.Xyzw.Z*m.M21+m.M31;
				    Xyzw.Z=v.Xyzw.X*m.M02+v.Xyzw.Y*m.M12+v.Xyzw.Z*m.M22+m.M32;
					Xyzw.W=v.Xyzw.X*m.M03+v.Xyzw.Y*m.M13+v.Xyzw.Z*m.M23+m.M33;
				    return this;
			    }
			    /// <summary>
			    /// Like mulw1 but leaves this's W unchanged, with the same rule that v must not be
			    /// this.
			    /// </summary>
			    public			vector3d			mul_xyz_restrict(vector3d v, matrix44 m)
				{
					Xyzw.X=v.Xyzw.X*m.M00+v.Xyzw.Y*m.M10+v.Xyzw.Z*m.M20+m.M30;
					Xyzw.Y=v.Xyzw.X*m.M01+v.Xyzw.Y*m.M11+v.Xyzw.Z*m.M21+m.M31;
					Xyzw.Z=v.Xyzw.X*m.M02+v.Xyzw.Y*m.M12+v.Xyzw.Z*m.M22+m.M32;
					return this;
			    }
			    /// <summary>
			    /// These add, subtract, multiply and multiply-accumulate operations change only x,
			    /// y and z and keep W; mac adds v*f to this.
			    /// </summary>
			    public			vector3d			add(vector3d v){ Xyzw.X+=v.Xyzw.X; Xyzw.Y+=v.Xyzw.Y; Xyzw.Z+=v.Xyzw.Z; return this; }
			    public			vector3d			add(vector3d v0, vector3d v1){ Xyzw.X=v0.Xyzw.X+v1.Xyzw.X; Xyzw.Y=v0.Xyzw.Y+v1.Xyzw.Y; Xyzw.Z=v0.Xyzw.Z+v1.Xyzw.Z; return this; }
			    public			vector3d			add(float f){ Xyzw.X+=f; Xyzw.Y+=f; Xyzw.Z+=f; return this; }
			    public			vector3d			add(vector3d v, float f){ Xyzw.X=v.Xyzw.X+f; Xyzw.Y=v.Xyzw.Y+f; Xyzw.Z=v.Xyzw.Z+f; return this; }
			    public			vector3d			mac(vector3d v, float f){ Xyzw.X+=v.Xyzw.X*f; Xyzw.Y+=v.Xyzw.Y*f; Xyzw.Z+=v.Xyzw.Z*f; return this; }
			    public			vector3d			sub(vector3d v){ Xyzw.X-=v.Xyzw.X; Xyzw.Y-=v.Xyzw.Y; Xyzw.Z-=v.Xyzw.Z; return this; }
			    public			vector3d			sub(vector3d v0, vector3d v1){ Xyzw.X=v0.Xyzw.X-v1.Xyzw.X; Xyzw.Y=v0.Xyzw.Y-v1.Xyzw.Y; Xyzw.Z=v0.Xyzw.Z-v1.Xyzw.Z; return this; }
			    public			vector3d			sub(float f){ Xyzw.X-=f; Xyzw.Y-=f; Xyzw.Z-=f; return this; }
			    public			vector3d			sub(vector3d v, float f){ Xyzw.X=v.Xyzw.X-f; Xyzw.Y=v.Xyzw.Y-f; Xyzw.Z=v.Xyzw.Z-f; return this; }
			    public			vector3d			mul(vector3d v){ Xyzw.X*=v.Xyzw.X; Xyzw.Y*=v.Xyzw.Y; Xyzw.Z*=v.Xyzw.Z; return this; }
			    public			vector3d			mul(vector3d v0, vector3d v1){ Xyzw.X=v0.Xyzw.X*v1.Xyzw.X; Xyzw.Y=v0.Xyzw.Y*v1.Xyzw.Y; Xyzw.Z=v0.Xyzw.Z*v1.Xyzw.Z; return this; }
			    public			vector3d			mul(float f){ Xyzw.X*=f; Xyzw.Y*=f; Xyzw.Z*=f; return this; }
			    public			vector3d			mul(vector3d v, float f){ Xyzw.X=v.Xyzw.X*f; Xyzw.Y=v.Xyzw.Y*f; Xyzw.Z=v.Xyzw.Z*f; return this; }
			    /// <summary>
			    /// Division multiplies by float reciprocals, so a zero divisor gives Infinity, or
			    /// NaN for 0/0, without an exception.
			    /// </summary>
			    public			vector3d			div(vector3d v){ Xyzw.X*=MathUtil.inverse(v.Xyzw.X); Xyzw.Y*=MathUtil.inverse(v.Xyzw.Y); Xyzw.Z*=MathUtil.inverse(v.Xyzw.Z); return this; }
			    public			vector3d			div(vector3d v0, vector3d v1){ Xyzw.X=v0.Xyzw.X*MathUtil.inverse(v1.Xyzw.X); Xyzw.Y=v0.Xyzw.Y*MathUtil.inverse(v1.Xyzw.Y); Xyzw.Z=v0.Xyzw.Z*MathUtil.inverse(v1.Xyzw.Z); return this; }
			    public			vector3d			div(float f){ var inv=MathUtil.inverse(f); Xyzw.X*=inv; Xyzw.Y*=inv; Xyzw.Z*=inv; return this; }
			    public			vector3d			div(vector3d v, float f){ var inv=MathUtil.inverse(f); Xyzw.X=v.Xyzw.X*inv; Xyzw.Y=v.Xyzw.Y*inv; Xyzw.Z=v.Xyzw.Z*inv; return this; }
			    /// <summary>
			    /// Unlike the arithmetic above, minimum_, minimum0, maximum and maximum0 set W to
			    /// 1. minimum0 caps each component at 0 and maximum0 raises each to at least 0.
			    /// </summary>
			    public			vector3d			minimum_(vector3d v){ Xyzw.X=MathUtil.minimum(Xyzw.X,v.Xyzw.X); Xyzw.Y=MathUtil.minimum(Xyzw.Y,v.Xyzw.Y); Xyzw.Z=MathUtil.minimum(Xyzw.Z,v.Xyzw.Z); Xyzw.W=1.0f; return this; }
			    public			vector3d			minimum_(vector3d v0, vector3d v1){ Xyzw.X=MathUtil.minimum(v0.Xyzw.X,v1.Xyzw.X); Xyzw.Y=MathUtil.minimum(v0.Xyzw.Y,v1.Xyzw.Y); Xyzw.Z=MathUtil.minimum(v0.Xyzw.Z,v1.Xyzw.Z); Xyzw.W=1.0f; return this; }
			    public			vector3d			minimum0(){ Xyzw.X=MathUtil.minimum(Xyzw.X,0.0f); Xyzw.Y=MathUtil.minimum(Xyzw.Y,0.0f); Xyzw.Z=MathUtil.minimum(Xyzw.Z,0.0f); Xyzw.W=1.0f; return this; }
			    public			vector3d			minimum0(vector3d v){ Xyzw.X=MathUtil.minimum(v.Xyzw.X,0.0f); Xyzw.Y=MathUtil.minimum(v.Xyzw.Y,0.0f); Xyzw.Z=MathUtil.minimum(v.Xyzw.Z,0.0f); Xyzw.W=1.0f; return this; }
			    public			vector3d			maximum(vector3d v){ Xyzw.X=MathUtil.maximum(Xyzw.X,v.Xyzw.X); Xyzw.Y=MathUtil.maximum(Xyzw.Y,v.Xyzw.Y); Xyzw.Z=MathUtil.maximum(Xyzw.Z,v.Xyzw.Z); Xyzw.W=1.0f; return this; }
			    public			vector3d			maximum(vector3d v0, vector3d v1){ Xyzw.X=MathUtil.maximum(v0.Xyzw.X,v1.Xyzw.X); Xyzw.Y=MathUtil.maximum(v0.Xyzw.Y,v1.Xyzw.Y); Xyzw.Z=MathUtil.maximum(v0.Xyzw.Z,v1.Xyzw.Z); Xyzw.W=1.0f; return this; }
			    public			vector3d			maximum0(){ Xyzw.X=MathUtil.maximum(Xyzw.X,0.0f); Xyzw.Y=MathUtil.maximum(Xyzw.Y,0.0f); Xyzw.Z=MathUtil.maximum(Xyzw.Z,0.0f); Xyzw.W=1.0f; return this; }
			    public			vector3d			maximum0(vector3d v){ Xyzw.X=MathUtil.maximum(v.Xyzw.X,0.0f); Xyzw.Y=MathUtil.maximum(v.Xyzw.Y,0.0f); Xyzw.Z=MathUtil.maximum(v.Xyzw.Z,0.0f); Xyzw.W=1.0f; return this; }
			    /// <summary>
			    /// Writes into result and leaves this unchanged, copying W as it is; the Vector4
			    /// and to_radian overloads follow the same pattern.
			    /// </summary>
			    public			vector3d			to_degree(ref vector3d result){ result.@set(MathUtil.to_degree(Xyzw.X), MathUtil.to_degree(Xyzw.Y), MathUtil.to_degree(Xyzw.Z), Xyzw.W); return result; }
				public			void				to_degree(ref Vector4 result){
					result.X=MathUtil.to_degree(this.Xyzw.X);
					result.Y=MathUtil.to_degree(this.Xyzw.Y);
					result.Z=MathUtil.to_degree(this.Xyzw.Z);
					result.W=this.Xyzw.W;
				}
			    public			vector3d			to_radian(ref vector3d result){ result.@set(MathUtil.to_radian(Xyzw.X), MathUtil.to_radian(Xyzw.Y), MathUtil.to_radian(Xyzw.Z), Xyzw.W); return result; }
				public			void				to_radian(ref Vector4 result){
					result.X=MathUtil.to_radian(this.Xyzw.X);
					result.Y=MathUtil.to_radian(this.Xyzw.Y);
					result.Z=MathUtil.to_radian(this.Xyzw.Z);
					result.W=this.Xyzw.W;
				}
			    /// <summary>
			    /// Each axis is drawn uniformly from base - range to base + range, in X, Y, Z
			    /// order, and W is set to 1.
			    /// </summary>
			    public			vector3d			random_range(random r, vector3d base_, vector3d range){ Xyzw.X=r.f32_range(base_.Xyzw.X,range.Xyzw.X); Xyzw.Y=r.f32_range(base_.Xyzw.Y,range.Xyzw.Y); Xyzw.Z=r.f32_range(base_.Xyzw.Z,range.Xyzw.Z); Xyzw.W=1.0f; return this; }
			    public			vector3d			random_range_base0(random r, vector3d range){ Xyzw.X=r.f32_range_base0(range.Xyzw.X); Xyzw.Y=r.f32_range_base0(range.Xyzw.Y); Xyzw.Z=r.f32_range_base0(range.Xyzw.Z); Xyzw.W=1.0f; return this; }
			    /// <summary>
			    /// With is_same_elem, one draw is copied to all three axes, which suits uniform
			    /// scale; otherwise each axis gets its own draw.
			    /// </summary>
			    public			vector3d			random_range(bool is_same_elem, random r, vector3d base_, vector3d range){ if(is_same_elem){ Xyzw.X=r.f32_range(base_.Xyzw.X,range.Xyzw.X); Xyzw.Y=Xyzw.X; Xyzw.Z=Xyzw.X; Xyzw.W=1.0f; return this; }else return random_range(r,base_,range); }
			    public			vector3d			random_range_base0(bool is_same_elem, random r, vector3d range){ if(is_same_elem){ Xyzw.X=r.f32_range_base0(range.Xyzw.X); Xyzw.Y=Xyzw.X; Xyzw.Z=Xyzw.X; Xyzw.W=1.0f; return this; }else return random_range_base0(r,range); }
			    /// <summary>
			    /// Exact float comparison of all four components, so a NaN component is never
			    /// equal.
			    /// </summary>
			    public			bool				is_equal(vector3d a){ if(Xyzw.X!=a.Xyzw.X || Xyzw.Y!=a.Xyzw.Y || Xyzw.Z!=a.Xyzw.Z || Xyzw.W!=a.Xyzw.W){ return false; } else return true; }
			    public			bool				is_unit(){ return Xyzw.X == 0.0 && Xyzw.Y == 0.0 && Xyzw.Z == 0.0 && Xyzw.W == 1.0; }
			    /// <summary>
			    /// Moves this toward v by rate, leaving W as it was.
			    /// </summary>
			    public			vector3d			lerp(float rate, vector3d v){ lerp(this,rate,this,v); return this; }
			    /// <summary>
			    /// Each component reads its own slots before writing, so outV may be v0 or v1.
			    /// Inside vector3d, lerp resolves to the float overload declared below.
			    /// </summary>
			    public static	void				lerp(vector3d outV, float rate, vector3d v0, vector3d v1){ outV.Xyzw.X = lerp(rate, v0.Xyzw.X, v1.Xyzw.X); outV.Xyzw.Y = lerp(rate, v0.Xyzw.Y, v1.Xyzw.Y); outV.Xyzw.Z = lerp(rate, v0.Xyzw.Z, v1.Xyzw.Z); }
			    public static	float				lerp(float rate, float src, float trg){ return rate*(trg-src)+src; }
			    /// <summary>
			    /// Both operators allocate a new vector with W set to 1, whatever the operands' W
			    /// values are.
			    /// </summary>
			    public static	vector3d			 operator+ (vector3d a, vector3d b){ return new vector3d(a.Xyzw.X+b.Xyzw.X,a.Xyzw.Y+b.Xyzw.Y,a.Xyzw.Z+b.Xyzw.Z, 1); }
			    public static	vector3d			 operator- (vector3d a, vector3d b){ return new vector3d(a.Xyzw.X-b.Xyzw.X,a.Xyzw.Y-b.Xyzw.Y,a.Xyzw.Z-b.Xyzw.Z, 1); }
			    #endregion

			    #region property.
			    /// <summary>
			    /// Index 0 to 3 maps to X, Y, Z, W. Any other index asserts in debug builds; the
			    /// getter then returns 0 and the setter ignores the value.
			    /// </summary>
			    public float this [int index]
				{
					get{
						switch(index)
						{
							case 0:return Xyzw.X;
							case 1:return Xyzw.Y;
							case 2:return Xyzw.Z;
							case 3:return Xyzw.W;
							default:
								MathUtil.ML_ASSERT(false);
								return 0;
						}
					}set{
						switch(index)
						{
							case 0:Xyzw.X=value;break;
							case 1:Xyzw.Y=value;break;
							case 2:Xyzw.Z=value;break;
							case 3:Xyzw.W=value;break;
							default:
								MathUtil.ML_ASSERT(false);
								break;
						}
					}
				}
				public float X{ get{ return Xyzw.X; } set{ Xyzw.X=value; } }
				public float Y{ get{ return Xyzw.Y; } set{ Xyzw.Y=value; } }
				public float Z{ get{ return Xyzw.Z; } set{ Xyzw.Z=value; } }
				public float W{ get{ return Xyzw.W; } set{ Xyzw.W=value; } }
				/// <summary>
				/// The target array needs at least four elements.
				/// </summary>
				public void ToArray(ref float[] array4){
					array4[0] = this.Xyzw.X;
					array4[1] = this.Xyzw.Y;
					array4[2] = this.Xyzw.Z;
					array4[3] = this.Xyzw.W;
				}
			    #endregion

			    #region static var.
			    /// <summary>
			    /// Shared mutable instances: mutating calls such as vector3d.Zero.add change the
			    /// value for every user, and get_row hands Zero out on an invalid row.
			    /// </summary>
			    public static readonly vector3d One = new vector3d(1,1,1,1);
			    public static readonly vector3d Zero = new vector3d(0,0,0,0);
			    public static readonly vector3d Unit = new vector3d(0,0,0,1);
			    public static readonly vector3d UnitX = new vector3d(1,0,0,1);
			    public static readonly vector3d UnitY = new vector3d(0,1,0,1);
			    public static readonly vector3d UnitZ = new vector3d(0,0,1,1);
			    #endregion
			}
			#endregion
			#region memory_stream.
			public class memory_stream
			{
				public T		memory<T>(){ 
					return (T)(object)0; 
				}
				public Int32	size(){ return buffer_.Count; }
				public void		set_size(Int32 size){ }
				public void		write<T>(T t){ }
				public static bool operator <(memory_stream ImpliedObject, memory_stream m){ 
					return true; 
				}
				public static bool operator >(memory_stream ImpliedObject, memory_stream m){ 
					return true; 
				}
				/// <summary>
				/// The list is static, so size and Getbuf see the same list from every
				/// memory_stream instance.
				/// </summary>
				public static List<byte>	buffer_                                   = new List<byte>();
				public List<byte>	Getbuf() {
					return buffer_;
				}
			}
			#endregion
			#region random.
			/// <summary>
			/// Pseudo-random generator whose state is the four 32-bit words in seed_. Each draw
			/// reads the last word after an optional step. Because the constructor writes fixed
			/// words, each new instance yields the same sequence until set_seed is called.
			/// </summary>
			public class random : IDisposable
			{
				/// <summary>
				/// Set to true by the constructor. When it is false, repeated draws reuse the same
				/// state and return the same value until shuffle is called.
				/// </summary>
				bool	is_enable_auto_shuffle_;
				public	void		auto_shuffle(){ if(is_enable_auto_shuffle_){ shuffle(); } }
				#region public function
				/// <summary>
				/// The seed_ field initializer runs before this body, so the four words derived
				/// from 0 are overwritten here with fixed starting values.
				/// </summary>
				public	random(){
					is_enable_auto_shuffle_ = true;
					seed_.data_[0] = 123456789;
					seed_.data_[1] = 362436069;
					seed_.data_[2] = 521288629;
					seed_.data_[3] = 88675123;
				}
				#endregion

				#region interface util
				/// <summary>
				/// After Dispose, seed_ is null and any further draw or shuffle throws
				/// NullReferenceException.
				/// </summary>
				public void Dispose(){ seed_=null; }
			    /// <summary>
			    /// One xor-and-shift step: the words move down one slot, and a new last word is
			    /// mixed from the old first and last words. uint shifts drop bits and nothing
			    /// overflows.
			    /// </summary>
			    public void		shuffle(){
			        uint tmp = (this.seed_.data_[0]) ^ (this.seed_.data_[0] << 11);
			        this.seed_.data_[0] = this.seed_.data_[1];
			        this.seed_.data_[1] = this.seed_.data_[2];
			        this.seed_.data_[2] = this.seed_.data_[3];
			        this.seed_.data_[3] = (this.seed_.data_[3]) ^ ((this.seed_.data_[3] >> 19) ^ (tmp ^ (tmp >> 8)));
			    }
				public void enable_auto_shuffle(){ is_enable_auto_shuffle_ = true; }
				public void disable_auto_shuffle(){ is_enable_auto_shuffle_ = false; }
				public bool is_enable_auto_shuffle(){ return is_enable_auto_shuffle_; }
				/// <summary>
				/// The word is shifted right one bit so the int cast is never negative, and the
				/// remainder falls in 0..max-1 for positive max. max == 0 returns 0 instead of
				/// dividing by zero. A word of 11 gives 5, and 5 % 3 = 2.
				/// </summary>
				public	int i32(int max){ auto_shuffle(); return max==0 ? 0 : MathUtil.residue((int)(seed_.data_[3] >> 1),max); }
				/// <summary>
				/// The result runs from min up to max - 1, with max excluded: for min -2 and max 2,
				/// a shifted word of 5 gives 5 % 4 - 2 = -1. min == max returns min, but the state
				/// still advances.
				/// </summary>
				public	int i32(int min, int max){ auto_shuffle(); return min==max ? min : MathUtil.residue((int)(seed_.data_[3] >> 1),max-min)+min; }
				/// <summary>
				/// Spans base - range to base + range - 1: base 10 and range 3 give 7 through 12.
				/// </summary>
				public	int i32_range(int base_, int range){ return i32(base_-range, base_+range); }
				public	int i32_range_base0(int range){ return i32(-range, range); }
				/// <summary>
				/// Divides the last word by the largest uint value, so the factor runs from 0 to 1
				/// inclusive; a word of 0x80000000 gives about 0.5 * max. The float cast keeps only
				/// 24 bits of the word.
				/// </summary>
				public	float f32(float max){ auto_shuffle(); return (float)seed_.data_[3]/(float)0xFFFFFFFF*max; }
				/// <summary>
				/// Scales the same factor onto min..max, both ends reachable.
				/// </summary>
				public	float f32(float min, float max){ auto_shuffle(); return (float)seed_.data_[3]/(float)0xFFFFFFFF*(max-min)+min; }
				public	float f32_range(float base_, float range){ return f32(base_-range, base_+range); }
				public	float f32_range_base0(float range){ return f32(-range, range); }
				/// <summary>
				/// Returns the live seed_info, not a copy, so later draws keep changing what the
				/// caller holds. set_seed stores the given reference, so two generators given one
				/// seed_info share and advance a single state.
				/// </summary>
				public seed_info seed(){ return seed_; }
				public void		set_seed(seed_info seed){ seed_ = seed; }
				#endregion

				#region decl seed_info.
				public class seed_info : IDisposable
				{
					public uint[]		data_		= new uint[4];
					#region public function
					public seed_info(){}
					public seed_info(uint d){ set1(d); }
					/// <summary>
					/// Fills the four words by repeatedly multiplying an xor-shifted value by a
					/// fixed multiplier and adding 1, 2 and 3 to the later words. uint
					/// multiplication wraps modulo 2^32.
					/// </summary>
					public void set1(uint d){
						uint a = d;
						var s = 427229986u * (a ^ (a >> 30));
						var q = 427229986u * (s ^ (s >> 30)) + 1;
						var o = 427229986u * (q ^ (q >> 30)) + 2;
						var t = 427229986u * (o ^ (o >> 30)) + 3;
						this.data_[0]=s; this.data_[1]=q; this.data_[2]=o; this.data_[3]=t;
					}
					#endregion

					#region interface util
					public void Dispose(){ data_=null; }
					#endregion
				}
				/// <summary>
				/// Derived from 0 when the object is created, then replaced by the constructor's
				/// fixed words.
				/// </summary>
				seed_info		seed_       = new seed_info(0);
				#endregion
			}
			#endregion
			#region binary_reader.
			/// <summary>
			/// The parameterless reads consume the underlying stream in order; the (image, offset)
			/// overloads decode from a byte array without touching the stream.
			/// </summary>
			public interface IBMBinaryReader
			{
				System.Text.Encoding	Encoding { get; }
				bool					IsLittleEndian { get; }
				bool					IsStraight { get; }
				byte					ReadByte();
				sbyte					ReadSByte();
				float					ReadSingle();
				double					ReadDouble();
				UInt16					ReadUInt16();
				Int16					ReadInt16();
				UInt32					ReadUInt32();
				Int32					ReadInt32();
				UInt64					ReadUInt64();
				Int64					ReadInt64();
				string					ReadString();
				Byte					ReadByte(Byte[] image, Int32 offset);
				SByte					ReadSByte(Byte[] image, Int32 offset);
				Int16					ReadInt16(Byte[] image, Int32 offset);
				UInt16					ReadUInt16(Byte[] image, Int32 offset);
				Int32					ReadInt32(Byte[] image, Int32 offset);
				UInt32					ReadUInt32(Byte[] image, Int32 offset);
				Single					ReadSingle(Byte[] image, Int32 offset);
				String					ReadString(Byte[] image, Int32 offset, Int32 string_offset);
			}
			public static class binary_reader
			{
				/// <summary>
				/// true picks the reader that decodes bytes as stored; false picks the one that
				/// reverses each multi-byte value. Both are BinaryReaders, so disposing the result
				/// closes the stream too.
				/// </summary>
				public static IBMBinaryReader CreateBinaryReader(Stream stream, bool isBinLittle, System.Text.Encoding encoding)
				{
					var isLittle = false;
					isLittle = isBinLittle;
					if(isLittle){
						return new BMBinaryReaderStraight(stream, encoding, isBinLittle);
					}else{
						return new BMBinaryReaderReverse(stream, encoding, isBinLittle);
					}
				}
			}
			/// <summary>
			/// Stream reads come straight from BinaryReader, which decodes little-endian; the array
			/// overloads use BitConverter in the machine's byte order.
			/// </summary>
			class BMBinaryReaderStraight : BinaryReader, IBMBinaryReader
			{
				private System.Text.Encoding
					encoding;
				private
					bool isLittleEndian;
				public System.Text.Encoding Encoding
				{
					get{ return this.encoding; }
				}
				public bool IsLittleEndian
				{
					get{ return this.isLittleEndian; }
				}
				public bool IsStraight
				{
					get{ return true; }
				}
				public BMBinaryReaderStraight(Stream stream, System.Text.Encoding encoding, bool isLittleEndian) : base(stream, encoding)
				{
					this.encoding = encoding;
					this.isLittleEndian = isLittleEndian;
				}
				/// <summary>
				/// Each array overload throws if offset plus the value's size runs past the end of
				/// image.
				/// </summary>
				public byte ReadByte(byte[] image, int offset)
				{
					return image[offset];
				}
				public sbyte ReadSByte(byte[] image, int offset)
				{
					return (sbyte)image[offset];
				}
				public short ReadInt16(byte[] image, int offset)
				{
					return BitConverter.ToInt16(image, offset);
				}
				public ushort ReadUInt16(byte[] image, int offset)
				{
					return BitConverter.ToUInt16(image, offset);
				}
				public int ReadInt32(byte[] image, int offset)
				{
					return BitConverter.ToInt32(image, offset);
				}
				public uint ReadUInt32(byte[] image, int offset)
				{
					return BitConverter.ToUInt32(image, offset);
				}
				public float ReadSingle(byte[] image, int offset)
				{
					return BitConverter.ToSingle(image, offset);
				}
				/// <summary>
				/// Reads two-byte UTF-16 units starting at string_offset + offset and stops at a
				/// zero unit or after 512 units. The Encoding property plays no part. On a
				/// little-endian machine, bytes 'A',0,'B',0,0,0 give "AB".
				/// </summary>
				public string ReadString(byte[] image, int offset, int string_offset)
				{
					string text = string.Empty;
					for (int i = 0; i < 512; i++)
					{
						char c = BitConverter.ToChar(image, string_offset + offset + i * 2);
						if (c == '\0')
						{
							break;
						}
						text += c;
					}
					return text;
				}
			}
			/// <summary>
			/// Every multi-byte stream read and array decode goes through the values buffer, bytes
			/// reversed, so big-endian data decodes correctly on a little-endian machine.
			/// </summary>
			class BMBinaryReaderReverse : BinaryReader, IBMBinaryReader
			{
				private System.Text.Encoding
					encoding;
				private
					bool isLittleEndian;
				public System.Text.Encoding Encoding
				{
					get{ return this.encoding; }
				}
				public bool IsLittleEndian
				{
					get{ return this.isLittleEndian; }
				}
				public bool IsStraight
				{
					get{ return false; }
				}

				/// <summary>
				/// One 8-byte scratch buffer is shared by all reads; each ReverseRead returns this
				/// same array, so its bytes must be decoded before the next read refills it.
				/// </summary>
				private byte[] values = new Byte[8];
				public BMBinaryReaderReverse(Stream stream, System.Text.Encoding encoding, bool isLittleEndian) : base(stream, encoding)
				{
					this.encoding = encoding;
					this.isLittleEndian = isLittleEndian;
				}
				/// <summary>
				/// Single bytes have no byte order, so ReadByte and ReadSByte go straight to the
				/// base reader.
				/// </summary>
				public override byte ReadByte()
				{
					return base.ReadByte();
				}
				public override sbyte ReadSByte()
				{
					return base.ReadSByte();
				}
				/// <summary>
				/// Gathers eight bytes in reverse order and decodes them as a double.
				/// </summary>
				public override double ReadDouble()
				{
					return BitConverter.ToDouble(ReverseRead8(), 0);
				}
				public override short ReadInt16()
				{
					return BitConverter.ToInt16(ReverseRead2(), 0);
				}
				public override int ReadInt32()
				{
					return BitConverter.ToInt32(ReverseRead4(), 0);
				}
				public override long ReadInt64()
				{
					return BitConverter.ToInt64(ReverseRead8(), 0);
				}
				public override float ReadSingle()
				{
					return BitConverter.ToSingle(ReverseRead4(), 0);
				}
				/// <summary>
				/// Strings keep BinaryReader's length-prefixed format in the given encoding, with
				/// no byte reversal.
				/// </summary>
				public override string ReadString()
				{
					return base.ReadString();
				}
				public override ushort ReadUInt16()
				{
					return BitConverter.ToUInt16(ReverseRead2(), 0);
				}
				public override uint ReadUInt32()
				{
					return BitConverter.ToUInt32(ReverseRead4(), 0);
				}
				public override ulong ReadUInt64()
				{
					return BitConverter.ToUInt64(ReverseRead8(), 0);
				}
				public byte ReadByte(byte[] image, int offset)
				{
					return image[offset];
				}
				public sbyte ReadSByte(byte[] image, int offset)
				{
					return (sbyte)image[offset];
				}
				/// <summary>
				/// Bytes are swapped into the buffer: image bytes 0x12, 0x34 give 0x1234 on a
				/// little-endian machine.
				/// </summary>
				public short ReadInt16(byte[] image, int offset)
				{
					values[1] = image[offset];
					values[0] = image[offset + 1];
					return BitConverter.ToInt16(values, 0);
				}
				public ushort ReadUInt16(byte[] image, int offset)
				{
					values[1] = image[offset];
					values[0] = image[offset + 1];
					return BitConverter.ToUInt16(values, 0);
				}
				/// <summary>
				/// All four bytes are reversed, so 0x00,0x00,0x01,0x00 decodes as 256.
				/// </summary>
				public int ReadInt32(byte[] image, int offset)
				{
					values[3] = image[offset];
					values[2] = image[offset + 1];
					values[1] = image[offset + 2];
					values[0] = image[offset + 3];
					return BitConverter.ToInt32(values, 0);
				}
				public uint ReadUInt32(byte[] image, int offset)
				{
					values[3] = image[offset];
					values[2] = image[offset + 1];
					values[1] = image[offset + 2];
					values[0] = image[offset + 3];
					return BitConverter.ToUInt32(values, 0);
				}
				public float ReadSingle(byte[] image, int offset)
				{
					values[3] = image[offset];
					values[2] = image[offset + 1];
					values[1] = image[offset + 2];
					values[0] = image[offset + 3];
					return BitConverter.ToSingle(values, 0);
				}
				/// <summary>
				/// Reads big-endian UTF-16 units, each pair swapped before decoding, until a zero
				/// unit or 512 units: bytes 0,'A',0,'B',0,0 give "AB". offset_ moves two bytes per
				/// unit.
				/// </summary>
				public string ReadString(byte[] image, int offset, int string_offset)
				{
					string text = string.Empty;
					var offset_ = string_offset+offset;
					for (int i = 0; i < 512; i++)
					{
						values[1] = image[offset_++];
						values[0] = image[offset_++];
						char c = BitConverter.ToChar(values, 0);
						if (c == '\0')
						{
							break;
						}
						text += c;
					}
					return text;
				}
				/// <summary>
				/// Each stream byte is written from the high end of the buffer downward. If the
				/// stream ends partway through, base.ReadByte throws EndOfStreamException after the
				/// earlier bytes have already been consumed.
				/// </summary>
				private byte[] ReverseRead2()
				{
					values[1] = base.ReadByte();
					values[0] = base.ReadByte();
					return values;
				}
				private byte[] ReverseRead4()
				{
					values[3] = base.ReadByte();
					values[2] = base.ReadByte();
					values[1] = base.ReadByte();
					values[0] = base.ReadByte();
					return values;
				}
				private byte[] ReverseRead8()
				{
					values[7] = base.ReadByte();
					values[6] = base.ReadByte();
					values[5] = base.ReadByte();
					values[4] = base.ReadByte();
					values[3] = base.ReadByte();
					values[2] = base.ReadByte();
					values[1] = base.ReadByte();
					values[0] = base.ReadByte();
					return values;
				}
			}
			#endregion
		}
	}
