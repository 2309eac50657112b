/*
 * Makes a radial power field's center position follow a vector curve. Initialize takes the curve
 * value at life rate 0 and Update takes it at the primitive's current life rate, replacing the
 * previous position on each call instead of moving it. Prepare and SwitchResource make no change.
 * After a swap, the position comes from whichever resource the next Update is given.
 */
namespace Fenvarex
{
public partial class EffectSystem 
{
public partial class policy 
{
    public partial class Implementations 
    {
        public class Radialpower_Position_Curve
        {
            public static void Initialize(
              EffectSystem.@field.radialpower.Field  field
            , EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower res
            , MathUtil.random random
            )
            {
                field.position_.set(res.Field_CenterPosition_Curve().Value(ref tempVector, 0));
            }

            /// <summary>
            /// Static scratch vector passed by ref to both curve evaluations and shared by every
            /// call that uses this policy.
            /// </summary>
            private static MathUtil.vector3d tempVector = new MathUtil.vector3d();
            public static void Update(
              EffectSystem.@field.radialpower.Field  field
            , EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower res
            , EffectSystem.UpdateInfo update_info
            , EffectSystem.PrimitiveUpdateInfo pui
            )
            {
                field.position_.set(res.Field_CenterPosition_Curve().Value(ref tempVector, pui.life_rate_));
            }

            public static void Prepare(
              EffectSystem.@field.FieldInfo dst
            , EffectSystem.DrawInfo draw_info
            , EffectSystem.@field.radialpower.Field  field
            , EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower res
            , MathUtil.matrix44 m
            )
            {
            }

            public static void SwitchResource(
              EffectSystem.@field.radialpower.Field  field
            , EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower res
            , EffectSystem.fileformat.BinaryFormat.EffectField_Radialpower old_res
            , MathUtil.random random
            )
            {
            }
        }
    }
}
}
}
