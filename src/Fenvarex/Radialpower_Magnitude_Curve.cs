/*
 * Drives a radial-power field's magnitude from a float curve used as a rate. Initialize sets the
 * magnitude to the curve's value at life 0. Each Update adds the curve value at the current life
 * rate times the update's frame step, so the magnitude is a running sum rather than the curve's
 * value. Prepare and SwitchResource leave the field unchanged.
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
                public class Radialpower_Magnitude_Curve
                {
                    public static void Initialize(
                        Fenvarex.EffectSystem.field.radialpower.Field field, 
                        EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower res,
                        Fenvarex.MathUtil.random random)
                    {
                        field.magnitude_ = res.Field_Magnitude_Curve().Value(0.0f);
                    }
                    public static void Update(
                        Fenvarex.EffectSystem.field.radialpower.Field field,
                        EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower res,
                        Fenvarex.EffectSystem.UpdateInfo update_info,
                        Fenvarex.EffectSystem.PrimitiveUpdateInfo pui)
                    {
                        // Example: magnitude 1.0, a curve value of 0.5 at this life rate and a
                        // 2-frame step give 2.0.
                        field.magnitude_ += res.Field_Magnitude_Curve().Value(pui.life_rate_) * update_info.GetUpdateFrame();
                    }
                    public static void Prepare(
                        Fenvarex.EffectSystem.field.FieldInfo dst,
                        Fenvarex.EffectSystem.DrawInfo draw_info,
                        Fenvarex.EffectSystem.field.radialpower.Field field, 
                        EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower res,
                        Fenvarex.MathUtil.matrix44 m)
                    {
                        //NOP
                    }
                    /// <summary>
                    /// Leaves the field untouched when the resource is swapped, so the accumulated
                    /// magnitude carries over.
                    /// </summary>
                    public static void SwitchResource(
                        Fenvarex.EffectSystem.field.radialpower.Field field,
                        EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower res,
                        EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower old_res,
                        Fenvarex.MathUtil.random random)
                    {
                        // Magnitude ははCurveモードからConstant/RandomConstantモードへは遷移しない．
                        // （エディットでそうなっているから．）
                    }
                }
            }
        }
    }
}
