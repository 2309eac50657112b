/*
 * Sets a vortex field's axis from a vector curve. Initialize samples the curve at life 0, and
 * Update does nothing. Prepare resamples the curve at the draw info's life rate, so the axis is
 * refreshed when drawing is prepared, not during updates.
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
            public class Vortex_Axis_Curve
            {
                /// <summary>
                /// A static scratch vector shared by every call; Value fills it before set hands it
                /// to field.axis_.
                /// </summary>
                private static MathUtil.vector3d tempVector = new MathUtil.vector3d();

                public static void Initialize(
                    Fenvarex.EffectSystem.field.vortex.Field field,
                    EffectSystem.fileformat.BinaryFormat.EffectField_Vortex res,
                    Fenvarex.MathUtil.random random)
                {
                    field.axis_.set(res.Field_Axis_Curve().Value(ref tempVector, 0.0f));
                }
                public static void Update(
                    Fenvarex.EffectSystem.field.vortex.Field field,
                    EffectSystem.fileformat.BinaryFormat.EffectField_Vortex res,
                    Fenvarex.EffectSystem.UpdateInfo update_info,
                    Fenvarex.EffectSystem.PrimitiveUpdateInfo pui)
                {
                    // NOP
                }
                public static void Prepare(
                    Fenvarex.EffectSystem.field.FieldInfo dst,
                    Fenvarex.EffectSystem.field.vortex.Field field, 
                    EffectSystem.fileformat.BinaryFormat.EffectField_Vortex res,
                    Fenvarex.MathUtil.matrix44 matrix,
                    Fenvarex.EffectSystem.PrimitiveDrawInfo pdi)
                {
                    field.axis_.set(res.Field_Axis_Curve().Value(ref tempVector, pdi.life_rate_));
                }
            }
        }
    }
}
}
