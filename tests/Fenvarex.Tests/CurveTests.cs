/*
 * Checks the embedded curve types by building keys directly, the way the file reader does. The
 * tests cover holding values before the first and after the last key, interpolation chosen by each
 * key's type, broken-spline slopes, per-axis key types on vectors, seeded random variation within
 * a range, integer random bounds, and the timing helpers used for emission.
 */
using System.Linq;
using Xunit;
using static Fenvarex.EffectSystem;
using Type = Fenvarex.EffectSystem.KeyframeTypeConst;

namespace Fenvarex.Tests
{
	/// curves built key by key as fileformat's reader builds them. In the gpu collection: seeded values
	/// share one static random with running effects.
	[Collection("gpu")]
	public class CurveTests
	{
		/// <summary>
		/// Every key gets the same type on channel 0. Keys are added in argument order.
		/// </summary>
		static embedded.CurveFloat Floats(Type type, params (float Frame, float Value)[] keys)
		{
			var c = new embedded.CurveFloat();
			foreach (var (frame, value) in keys)
			{
				var k = new embedded.CurveFloat.KeyframeWithFrame();
				k.SetKeyframeType(0, type); k.SetValue(value); k.SetKeyframeFrame(frame);
				c.Add(k);
			}
			return c;
		}

		/// a spline key as the reader sets it (type, then left and right slopes)
		static embedded.CurveFloat.KeyframeWithFrame Spline(Type type, float frame, float value, float slopeL, float slopeR)
		{
			var k = new embedded.CurveFloat.KeyframeWithFrame();
			k.SetKeyframeType(0, type); k.SetSlopeL(0, slopeL); k.SetSlopeR(0, slopeR); k.SetValue(value); k.SetKeyframeFrame(frame);
			return k;
		}

		static float Smooth(float t) => 3 * t * t - 2 * t * t * t;   // hermite between two keys with flat slopes

		[Fact]
		public void FloatCurveHoldsItsEndsAndInterpolatesBetweenKeysByTheLeftKeysType()
		{
			var linear = Floats(Type.KeyframeTypeConst_Linear, (0.2f, 1f), (0.6f, 3f), (1f, -1f));
			// Before the first key (0) the curve holds 1, and after the last (1.5) it holds -1. At
			// 0.4, halfway from (0.2, 1) to (0.6, 3), it gives 2. At 0.8, halfway from 3 to -1, it
			// gives 1.
			Assert.Equal(new[] { 1f, 2f, 3f, 1f, -1f }, new[] { 0f, 0.4f, 0.6f, 0.8f, 1.5f }.Select(linear.Value));

			var constant = Floats(Type.KeyframeTypeConst_Constant, (0f, 1f), (0.5f, 3f));
			// A constant key keeps its value up to the next key's frame: 1 at 0.49, then 3 from
			// 0.5.
			Assert.Equal(new[] { 1f, 3f }, new[] { 0.49f, 0.5f }.Select(constant.Value));

			var spline = Floats(Type.KeyframeTypeConst_Spline, (0f, 0f), (0.5f, 2f));
			// Frame 0.25 is halfway through the segment, giving 2·Smooth(0.5) = 1. Frame 0.1 is t
			// = 0.2, and Smooth(0.2) = 0.104 gives 0.208.
			Assert.Equal(2f * Smooth(0.5f), spline.Value(0.25f), 5);
			Assert.Equal(2f * Smooth(0.2f), spline.Value(0.1f), 5);
		}

		[Fact]
		public void BrokenSplineIsShapedByTheSlopesFacingTheSegment()
		{
			embedded.CurveFloat Curve(float leftIn, float leftOut, float rightIn, float rightOut)
			{
				var c = new embedded.CurveFloat();
				c.Add(Spline(Type.KeyframeTypeConst_BreakSpline, 0f, 0f, leftIn, leftOut));
				c.Add(Spline(Type.KeyframeTypeConst_BreakSpline, 1f, 0f, rightIn, rightOut));
				return c;
			}
			float v = Curve(0f, 2f, 0f, 0f).Value(0.25f);
			Assert.True(v > 0);   // leaves the left key upwards along its outgoing slope
			Assert.Equal(v, Curve(-5f, 2f, 0f, 7f).Value(0.25f));   // the left key's incoming and right key's outgoing slopes play no part
		}

		[Fact]
		public void VectorCurveInterpolatesEachAxisByItsOwnKeyType()
		{
			var c = new embedded.CurveVector3();
			foreach (var (frame, v) in new[] { (0f, 0f), (1f, 4f) })
			{
				var k = new embedded.CurveVector3.KeyframeWithFrame();
				k.SetKeyframeType(0, Type.KeyframeTypeConst_Linear);
				k.SetKeyframeType(1, Type.KeyframeTypeConst_Constant);
				k.SetKeyframeType(2, Type.KeyframeTypeConst_Spline);
				k.SetValue(new MathUtil.vector3d(v, v, v, 1)); k.SetKeyframeFrame(frame);
				c.Add(k);
			}
			var dst = new MathUtil.vector3d();
			c.Value(ref dst, 0.25f);
			// At t = 0.25, X is linear (1 of 4), Y stays at 0 (constant), and Z is 4·Smooth(0.25)
			// = 4·0.15625 = 0.625.
			Assert.Equal((1f, 0f, 4f * Smooth(0.25f)), (dst.X, dst.Y, dst.Z));
		}

		[Fact]
		public void ColourCurveInterpolatesRgb()
		{
			var c = new embedded.CurveColor();
			foreach (var (frame, col) in new[] { (0f, new MathUtil.color_rgba(0, 0, 0, 1)), (0.5f, new MathUtil.color_rgba(1f, 0.5f, 0.25f, 1)) })
			{
				var k = new embedded.CurveColor.KeyframeWithFrame();
				for (int i = 0; i < 3; i++) k.SetKeyframeType(i, Type.KeyframeTypeConst_Linear);
				k.SetValue(col); k.SetKeyframeFrame(frame);
				c.Add(k);
			}
			var dst = new MathUtil.color_rgba();
			c.Value(ref dst, 0.25f, 1, new MathUtil.color_rgba());
			// Frame 0.25 is halfway to the key at 0.5, so each channel is half of (1, 0.5, 0.25).
			Assert.Equal((0.5f, 0.25f, 0.125f), (dst.R, dst.G, dst.B));
		}

		[Fact]
		public void SeededVariationStaysWithinRangeAndRepeatsForItsSeed()
		{
			// Each curve has a single key, so its base value is the same at every frame and only
			// the seeded variation changes between samples.
			var f = Floats(Type.KeyframeTypeConst_Linear, (0f, 10f));
			var v = new embedded.CurveVector3();
			var vk = new embedded.CurveVector3.KeyframeWithFrame(); vk.SetValue(new MathUtil.vector3d(10, 20, 30, 1)); v.Add(vk);
			var c = new embedded.CurveColor();
			var ck = new embedded.CurveColor.KeyframeWithFrame(); ck.SetValue(new MathUtil.color_rgba(0.5f, 0.5f, 0.5f, 1)); c.Add(ck);
			var vr = new MathUtil.vector3d(1, 2, 3, 0);
			var cr = new MathUtil.color_rgba(0.1f, 0.2f, 0.3f, 0);

			float[] Sample(uint seed)
			{
				var vd = new MathUtil.vector3d();
				var cd = new MathUtil.color_rgba();
				var cs = new MathUtil.color_rgba();
				v.Value(ref vd, 0.5f, seed, vr);
				c.Value(ref cd, 0.5f, seed, cr);
				c.ValueRandomChannelSync(ref cs, 0.5f, seed, cr);
				// The ten outputs line up with bases and ranges: the float curve, the vector's X,
				// Y, Z, the colour's R, G, B, and the channel-synchronised colour's R, G, B.
				return new[] { f.Value(0.5f, seed, 1f), vd.X, vd.Y, vd.Z, cd.R, cd.G, cd.B, cs.R, cs.G, cs.B };
			}
			var bases = new[] { 10f, 10, 20, 30, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f, 0.5f };
			var ranges = new[] { 1f, 1, 2, 3, 0.1f, 0.2f, 0.3f, 0.1f, 0.2f, 0.3f };
			var samples = Enumerable.Range(1, 40).Select(s => Sample((uint)s)).ToList();
			foreach (var s in samples)
				for (int i = 0; i < s.Length; i++) Assert.InRange(s[i], bases[i] - ranges[i], bases[i] + ranges[i]);
			// samples[6] was taken with seed 7, because the seeds start at 1. The same seed must
			// give the same ten values.
			Assert.Equal(samples[6], Sample(7));
			// Across the 40 seeds, every one of the ten outputs takes more than one value.
			Assert.All(Enumerable.Range(0, bases.Length), i => Assert.True(samples.Select(s => s[i]).Distinct().Count() > 1));
			// channel-synchronised colour moves all three channels by the same share of their range
			Assert.All(samples, s => Assert.Equal((s[7] - 0.5f) / 0.1f, (s[9] - 0.5f) / 0.3f, 3));
		}

		[Fact]
		public void RandomIntegersStayWithinTheirBounds()
		{
			var random = new MathUtil.random();
			// As asserted, i32(0, 3) stays within 0..2, and i32(4) within 0..3.
			Assert.All(Enumerable.Range(0, 100).Select(_ => random.i32(0, 3)), n => Assert.InRange(n, 0, 2));
			Assert.All(Enumerable.Range(0, 100).Select(_ => random.i32(4)), n => Assert.InRange(n, 0, 3));
		}

		[Fact]
		public void TimingCountsTheKeysFromAFrameOnAndItsLoopEndsAtTheLastKey()
		{
			var timing = Floats(Type.KeyframeTypeConst_Linear, (0f, 3.7f), (0.5f, 2f), (0.75f, 1f));
			// The result equals the number of keys whose frame is strictly below the given frame.
			// At 0.5 it is 1, because the key at 0.5 itself is not counted.
			Assert.Equal(new[] { 0, 1, 1, 2, 3 }, new[] { 0f, 0.1f, 0.5f, 0.6f, 0.8f }.Select(timing.LowerKeyframeIndex));
			// Sums the values of keys 0 and 1 as integers: the first key's 3.7 counts as 3, giving
			// 3 + 2.
			Assert.Equal(3 + 2, timing.TotalValue(0, 2));
			Assert.Equal(3 + 2 + 1, timing.TotalValue());
			// Returns the last key's frame, 0.75, not its value.
			Assert.Equal(0.75f, timing.KeyframeBackValue());
		}
	}
}
