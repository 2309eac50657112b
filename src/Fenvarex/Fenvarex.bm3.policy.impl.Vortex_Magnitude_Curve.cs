/*
 * Starts a vortex field's magnitude at zero and gives it a random noise drawn once from between
 * minus and plus the resource's noise option. With a noise option of 0.5, the noise lies between
 * -0.5 and 0.5. Update makes no change to the field.
 */
namespace Fenvarex
{
public partial class EffectSystem 
{
    public partial class policy 
    {
        public partial class Implementations 
        {
            public partial class Vortex_Magnitude_Curve
            {
                public static void Initialize(
                    EffectSystem.@field.vortex.Field field
                    , EffectSystem.fileformat.BinaryFormat.EffectField_Vortex res
                    , MathUtil.random random
                )
                {
                    field.magnitude_ = 0;
                    field.noise_ = random.f32(-res.Field_Option_Noise(), res.Field_Option_Noise());
                }

                public static void Update(
                    EffectSystem.@field.vortex.Field field
                    , EffectSystem.fileformat.BinaryFormat.EffectField_Vortex res
                    , EffectSystem.UpdateInfo update_info
                    , EffectSystem.PrimitiveUpdateInfo pui
                )
                {
                }
            }
        }
    }
}
}
