/*
 * Holds keyframe curves for float, vector and color values, plus texture crop patterns. Curve
 * finds the two keys around a life rate and the fraction between them, and each typed curve passes
 * these to its own interpolation helper. The seeded overloads then vary the result with a shared
 * generator that is reseeded on each call, so one seed always gives the same spread. Keys must be
 * added in ascending frame order, because the search scans from the front.
 */
using System;
using System.Collections.Generic;

namespace Fenvarex
{
	public partial class EffectSystem
	{
		public partial class embedded
		{
			// フレーム(ライフ率 0..1)付きのキーフレーム
			public interface IKeyframeWithFrame
			{
				float KeyframeFrame();
			}

			// キーフレームカーブ共通部：キーはフレーム昇順に Add される
			public class Curve<K> where K : IKeyframeWithFrame
			{
				protected List<K> keyframes_ = new List<K>();
				private static MathUtil.random random_ = new MathUtil.random();

				public void Add(K k)				{ keyframes_.Add(k); }
				public bool IsKeyframeEmpty()		{ return keyframes_.Count == 0; }
				public int KeyframeCount()			{ return keyframes_.Count; }

				// frame 以上のフレームを持つ最初のキーの番号（全て frame 未満なら KeyframeCount）
				public int LowerKeyframeIndex(float frame)
				{
					int i = 0;
					while (i < keyframes_.Count && keyframes_[i].KeyframeFrame() < frame) ++i;
					return i;
				}

				// rate を挟む左右のキーと区間内の割合を返す（範囲外は端のキーを割合 0 で返す）
				protected float Segment(float rate, out K l, out K r)
				{
					int i = LowerKeyframeIndex(rate);
					// An empty curve would index out of range here, so each Value checks
					// IsKeyframeEmpty first.
					l = keyframes_[Math.Max(i - 1, 0)];
					r = keyframes_[Math.Min(i, keyframes_.Count - 1)];
					// Outside the keys, both sides are one end key: rate -0.1 gives i 0 and rate
					// 1.2 gives i 3, and each returns 0. Inside, l's frame is below rate and r's
					// is at or above it, so the divisor is never zero; rate 0.75 gives l 0.5, r 1
					// and t 0.5.
					if (i == 0 || i == keyframes_.Count) return 0.0f;
					return (rate - l.KeyframeFrame()) / (r.KeyframeFrame() - l.KeyframeFrame());
				}

				// 同じシードなら毎回同じばらつきになる乱数
				protected static MathUtil.random SeededRandom(uint seed)
				{
					// The generator is static, so all curves of one key type share it, and its
					// state must be used before another SeededRandom call reseeds it.
					random_.seed().set1(seed);
					return random_;
				}
			}

			public partial class CurveFloat : Curve<CurveFloat.KeyframeWithFrame>
			{
				public class KeyframeWithFrame : KeyframeFloat, IKeyframeWithFrame
				{
					private float frame_;
					public void SetKeyframeFrame(float frame)	{ frame_ = frame; }
					public float KeyframeFrame()				{ return frame_; }
				}

				public float Value(float rate)
				{
					if (IsKeyframeEmpty()) return 0.0f;
					KeyframeWithFrame l, r;
					float t = Segment(rate, out l, out r);
					float dst = 0.0f;
					InterpolateKeyframe1(ref dst, t, l.Value(), r.Value(), l.ElementInfoArray(), r.ElementInfoArray());
					return dst;
				}
				public float Value(float rate, uint seed, float range)
				{
					return SeededRandom(seed).f32_range(Value(rate), range);
				}

				// 最後のキーのフレーム（1ループの長さ：ライフ率）
				public float KeyframeBackValue()	{ return keyframes_[keyframes_.Count - 1].KeyframeFrame(); }

				// キー [start, end) の値の合計（生成数）
				public int TotalValue()				{ return TotalValue(0, keyframes_.Count); }
				public int TotalValue(int start, int end)
				{
					int total = 0;
					// Each key's value is truncated before summing, so 2.7 and 3.2 give 2 + 3 = 5.
					for (int i = start; i < end; ++i) total += (int)keyframes_[i].Value();
					return total;
				}
			}

			public partial class CurveVector3 : Curve<CurveVector3.KeyframeWithFrame>
			{
				public class KeyframeWithFrame : IKeyframeWithFrame
				{
					private KeyframeElementInfo[]	element_info_	= new KeyframeElementInfo[3];	// x,y,z
					private MathUtil.vector3d		value_			= new MathUtil.vector3d();
					private float					frame_;

					public KeyframeElementInfo[]	ElementInfoArray()	{ return element_info_; }
					public MathUtil.vector3d		Value()				{ return value_; }
					public float					KeyframeFrame()		{ return frame_; }

					public void SetKeyframeType(int element_no, KeyframeTypeConst t)	{ element_info_[element_no].keyframe_type_ = t; }
					/// <summary>
					/// With any type but BreakSpline, one slope sets both sides, so SetKeyframeType
					/// must come first if a BreakSpline key is to keep two slopes.
					/// </summary>
					public void SetSlopeL(int element_no, float s)
					{
						// element_info_ holds structs in an array, so this writes the element in
						// place.
						element_info_[element_no].slope_l_ = s;
						if (element_info_[element_no].keyframe_type_ != KeyframeTypeConst.KeyframeTypeConst_BreakSpline) element_info_[element_no].slope_r_ = s;
					}
					public void SetSlopeR(int element_no, float s)
					{
						element_info_[element_no].slope_r_ = s;
						if (element_info_[element_no].keyframe_type_ != KeyframeTypeConst.KeyframeTypeConst_BreakSpline) element_info_[element_no].slope_l_ = s;
					}
					public void SetValue(MathUtil.vector3d v)	{ value_ = v; }
					public void SetKeyframeFrame(float frame)	{ frame_ = frame; }
				}

				// dst には毎回新しいベクトルを入れて返す（戻り値をそのまま保持する呼び出し側があるため）
				public MathUtil.vector3d Value(ref MathUtil.vector3d dst, float rate)
				{
					dst = new MathUtil.vector3d();
					if (IsKeyframeEmpty()) return dst;
					KeyframeWithFrame l, r;
					float t = Segment(rate, out l, out r);
					InterpolateKeyframe3(ref dst, t, l.Value(), r.Value(), l.ElementInfoArray(), r.ElementInfoArray());
					return dst;
				}
				public MathUtil.vector3d Value(ref MathUtil.vector3d dst, float rate, uint seed, MathUtil.vector3d range)
				{
					Value(ref dst, rate);
					return dst.random_range(SeededRandom(seed), dst, range);
				}
			}

			public partial class CurveColor : Curve<CurveColor.KeyframeWithFrame>
			{
				public class KeyframeWithFrame : KeyframeColor, IKeyframeWithFrame
				{
					private float frame_;
					public void SetKeyframeFrame(float frame)	{ frame_ = frame; }
					public float KeyframeFrame()				{ return frame_; }
				}

				// r,g,b のみ補間（アルファはブレンド側で決まる）
				private MathUtil.color_rgba Value(ref MathUtil.color_rgba dst, float rate)
				{
					dst = new MathUtil.color_rgba();
					if (IsKeyframeEmpty()) return dst;
					KeyframeWithFrame l, r;
					float t = Segment(rate, out l, out r);
					InterpolateKeyframe3(ref dst.Values, t, l.Value().Values, r.Value().Values, l.ElementInfoArray(), r.ElementInfoArray());
					return dst;
				}
				public MathUtil.color_rgba Value(ref MathUtil.color_rgba dst, float rate, uint seed, MathUtil.color_rgba range)
				{
					Value(ref dst, rate);
					MathUtil.random random = SeededRandom(seed);
					// Each channel takes its own draw from the reseeded generator, so R, G and B
					// vary independently but repeat for the same seed.
					dst.R = random.f32_range(dst.R, range.R);
					dst.G = random.f32_range(dst.G, range.G);
					dst.B = random.f32_range(dst.B, range.B);
					return dst;
				}
				// RGB 同じ割合でばらつかせる
				public MathUtil.color_rgba ValueRandomChannelSync(ref MathUtil.color_rgba dst, float rate, uint seed, MathUtil.color_rgba range)
				{
					Value(ref dst, rate);
					// One draw k is shared by all channels: a range of (0.2, 0.4, 0) with k 0.5
					// adds 0.1, 0.2 and 0.
					float k = SeededRandom(seed).f32_range(0, 1);
					dst.R += range.R * k;
					dst.G += range.G * k;
					dst.B += range.B * k;
					return dst;
				}
			}

			public partial class Texture
			{
				private List<TexturePattern>	pattern_			= new List<TexturePattern>();
				private bool					is_repeat_pattern_	= false;

				public void Add(TexturePattern pattern)			{ pattern_.Add(pattern); }
				public void SetIsRepeatPattern(bool is_repeat)	{ is_repeat_pattern_ = is_repeat; }
				public bool IsRepeatPattern()					{ return is_repeat_pattern_; }
				/// <summary>
				/// index must be below PatternCount, or the list throws.
				/// </summary>
				public TexturePattern Pattern(int index)		{ return pattern_[index]; }
				public int PatternCount()						{ return pattern_.Count; }
			}

			// ユーザデータ（参照する側はまだない）
			public partial class UserData { }
		}

		// 切り抜きパターン 1 コマ
		public partial class TexturePattern
		{
			public TextureCrop	crop_		= new TextureCrop();
			public int			frame_count_;		// 表示フレーム数（アニメーション速度倍）

			public TexturePattern(int frame_count, float left, float top, float right, float bottom)
			{
				frame_count_	= frame_count;
				crop_.left_		= left;
				crop_.top_		= top;
				// Edges become sizes: left 0.25 and right 0.5 give width 0.25, and top and bottom
				// give the height the same way.
				crop_.width_	= right - left;
				crop_.height_	= bottom - top;
			}
		}

		/// <summary>
		/// Being a struct, it changes in place only through an array element; a copy taken out of
		/// the array does not carry changes back.
		/// </summary>
		public struct KeyframeElementInfo
		{
			public KeyframeTypeConst	keyframe_type_;
			public float				slope_l_;
			public float				slope_r_;
		}

		// テクスチャの切り抜き範囲（UV）
		public partial class TextureCrop
		{
			public float left_;
			public float top_;
			public float width_;
			public float height_;
		}
	}
}
