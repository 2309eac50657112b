/*
 * Computes a vortex field's magnitude as a float curve evaluated at the draw info's life rate,
 * plus the field's noise value. Prepare assigns that sum, while PrepareAddition adds it to the
 * current magnitude. Calling Prepare after PrepareAddition therefore discards the addition.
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
                public partial class Vortex_Magnitude_Curve
                {
                    public static void PrepareAddition(
                        Fenvarex.EffectSystem.field.vortex.Field field, 
                        EffectSystem.fileformat.BinaryFormat.EffectField_Vortex res,
                        Fenvarex.EffectSystem.PrimitiveDrawInfo pdi)
                    {
                        // Example: magnitude 1, curve value 2 and noise 0.5 give 3.5 here, but 2.5
                        // from Prepare.
                        field.magnitude_ += (res.Field_Magnitude_Curve().Value(pdi.life_rate_) + field.noise_);
                    }
                    public static void Prepare(
                        Fenvarex.EffectSystem.field.FieldInfo dst,
                        Fenvarex.EffectSystem.field.vortex.Field field, 
                        EffectSystem.fileformat.BinaryFormat.EffectField_Vortex res,
                        Fenvarex.MathUtil.matrix44 matrix,
                        Fenvarex.EffectSystem.PrimitiveDrawInfo pdi)
                    {
                        field.magnitude_ = (res.Field_Magnitude_Curve().Value(pdi.life_rate_) + field.noise_);
                    }
                }
            }
        }
    }

}
