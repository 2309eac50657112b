/*
 * Drives a collision field's size from a vector curve. Initialize samples the curve at life 0, and
 * each Update resamples it at the primitive's current life rate; Prepare adds nothing. The size
 * therefore tracks the curve instead of accumulating.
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
            public class Collision_Size_Curve
            {
                /// <summary>
                /// A single scratch vector shared by every call of this class. Value writes into it
                /// before set passes it to field.size_, so concurrent calls would share it.
                /// </summary>
                static MathUtil.vector3d tempVector = new MathUtil.vector3d();

                public static void Initialize(
                    Fenvarex.EffectSystem.field.collision.Field field,
                    mr.EffectField_Collision res,
                    Fenvarex.MathUtil.random random)
                {
                    field.size_.set(res.Field_Size_Curve().Value(ref tempVector, 0.0f));
                }
                public static void Update(
                    Fenvarex.EffectSystem.field.collision.Field field,
                    mr.EffectField_Collision res,
                    Fenvarex.EffectSystem.UpdateInfo update_info,
                    Fenvarex.EffectSystem.PrimitiveUpdateInfo pui)
                {
                    field.size_.set( res.Field_Size_Curve().Value(ref tempVector, pui.life_rate_));
                }
                public static void Prepare(
                    Fenvarex.EffectSystem.field.FieldInfo dst,
                    Fenvarex.EffectSystem.field.collision.Field field,
                    mr.EffectField_Collision res,
                    Fenvarex.MathUtil.matrix44 m)
                {
                    // NOP
                }
            }
        }
    }
}
}
