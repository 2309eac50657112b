/*
 * Sets a primitive's color once at creation and afterwards only refreshes its alpha. Initialize
 * draws RGB from initial and range, takes alpha from blend_value and clamps the color. Update does
 * nothing, and Prepare replaces alpha with the clamped blend value each time, so RGB stays fixed
 * for the particle's whole life.
 */
using mr = Fenvarex.EffectSystem.fileformat.BinaryFormat;

namespace Fenvarex
{
    partial class EffectSystem
    {
        partial class policy
        {
            partial class Implementations
            {
                public class Color_Constant
                {
                    public static void Initialize(
                        ref Primitives.ColorParam param, 
                        Fenvarex.MathUtil.random random,
                        Fenvarex.MathUtil.color_rgba initial,
                        Fenvarex.MathUtil.color_rgba range,
                        bool is_random_channel_sync,
                        float blend_value)
                    {
                        // With channel sync, R, G and B share one rate and move together. For
                        // example, rate 0.5, initial 0.2 and range 0.4 give 0.4 for that channel.
                        if (is_random_channel_sync)
                        {
                            float rate = random.f32_range(0, 1);

                            param.value_.R = initial.R + range.R * rate;
                            param.value_.G = initial.G + range.G * rate;
                            param.value_.B = initial.B + range.B * rate;
                        }
                        else
                        {
                            // Without sync, each channel gets its own draw, so the channels vary
                            // independently.
                            param.value_.R = random.f32_range(initial.R, range.R);
                            param.value_.G = random.f32_range(initial.G, range.G);
                            param.value_.B = random.f32_range(initial.B, range.B);
                        }
                        // Alpha is not randomized. It comes straight from blend_value, and Prepare
                        // overwrites it later.
                        param.value_.A = blend_value;
                        param.value_.clamp(0, 1);
                    }
                    public static void Update(
                        ref Primitives.ColorParam param,
                        Fenvarex.EffectSystem.UpdateInfo update_info)
                    {
                        // NOP
                    }
                    public static void Prepare(
                        ref Primitives.ColorParam param,
                        float blend_value)
                    {
                        param.value_.A = MathUtil.clamp(blend_value, 0f, 1f);
                    }
                }
            }
        }
    }

}
