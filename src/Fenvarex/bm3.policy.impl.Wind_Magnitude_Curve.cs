/*
 * Drives a wind field's magnitude from a curve plus a fixed noise offset. Initialize draws the
 * noise once from between minus and plus the resource's noise option and adds it to the curve
 * value at life rate 0. Update re-evaluates the curve at the current life rate and adds the same
 * noise.
 */
namespace Fenvarex
{
public partial class EffectSystem 
{
public partial class policy 
{
    public partial class Implementations 
    {
        public class Wind_Magnitude_Curve
        {
            public static void Initialize(
              EffectSystem.@field.wind.Field  field
            , EffectSystem.fileformat.BinaryFormat.EffectField_Wind res
            , MathUtil.random random
            )
            {
                field.noise_ = random.f32(-res.Field_Option_Noise(), res.Field_Option_Noise());
                field.magnitude_ = res.Field_Magnitude_Curve().Value(0) + field.noise_;
            }

            public static void Update(
              EffectSystem.@field.wind.Field  field
            , EffectSystem.fileformat.BinaryFormat.EffectField_Wind res
            , EffectSystem.UpdateInfo update_info
            , EffectSystem.PrimitiveUpdateInfo pui
            )
            {
                // With a curve value of 3 and a drawn noise of 0.2, the magnitude is 3.2. The
                // noise keeps the value drawn in Initialize.
                field.magnitude_ = res.Field_Magnitude_Curve().Value(pui.life_rate_) + field.noise_;
            }

            public static void Prepare(
              EffectSystem.@field.FieldInfo dst
            , EffectSystem.DrawInfo draw_info
            , EffectSystem.@field.wind.Field  field
            , EffectSystem.fileformat.BinaryFormat.EffectField_Wind res
            , MathUtil.matrix44 m
            )
            {
            }
        }
    }
}
}
}
