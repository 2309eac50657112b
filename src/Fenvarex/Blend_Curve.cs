/*
 * Produces a blend factor in the range 0 to 1 from a float curve. Initialize seeds it from the
 * curve's start value together with init_range, and Update leaves it alone. Prepare recomputes it
 * from the current life rate and random seed, so each frame's value depends only on life_rate and
 * random_seed, not on earlier frames.
 */
using System;
using mr = Fenvarex.EffectSystem.fileformat.BinaryFormat;

namespace Fenvarex
{
    partial class EffectSystem
    {
        partial class policy
        {
            partial class Implementations
            {
                public class Blend_Curve
                {
                    public static void Initialize(
                        ref float param,
                        Fenvarex.MathUtil.random random,
                        float init_range,
                        Fenvarex.EffectSystem.embedded.CurveFloat curve)
                    {
                        // The curve's value at life 0 is the base of the random draw. The clamp
                        // keeps curve keys outside 0..1 from producing a blend outside that range.
                        param = MathUtil.clamp(
                            random.f32_range(curve.Value(0.0f), init_range),
                            0.0f, 1.0f);
                    }
                    public static void Update(
                        ref float param,
                        Fenvarex.EffectSystem.UpdateInfo update_info)
                    {
                        // NOP
                    }
                    public static void Prepare(
                        ref float value,
                        float init_range,
                        Fenvarex.EffectSystem.embedded.CurveFloat curve, 
                        float life_rate,
                        UInt32 random_seed)
                    {
                        value = MathUtil.clamp(
                                curve.Value(life_rate, random_seed, init_range),
                                0.0f, 1.0f);
                    }
                }
            }
        }
    }
}
