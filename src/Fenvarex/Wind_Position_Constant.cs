/*
 * Places a wind field at a constant position. Initialize copies the resource's initial position
 * into field.position_, and Update and Prepare are empty, so the position stays fixed.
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
            public class Wind_Position_Constant
            {
                public static void Initialize(
                    Fenvarex.EffectSystem.field.wind.Field field, 
                    EffectSystem.fileformat.BinaryFormat.EffectField_Wind res,
                    Fenvarex.MathUtil.random random)
                {
                    // The resource value is applied once and no matrix is applied to it here, so
                    // the m passed to Prepare does not move the field.
                    field.position_.set(
                        res.Field_Position_Initial());
                }
                public static void Update(
                    Fenvarex.EffectSystem.field.wind.Field field,
                    EffectSystem.fileformat.BinaryFormat.EffectField_Wind res,
                    Fenvarex.EffectSystem.UpdateInfo update_info)
                {
                    // NOP
                }
                public static void Prepare(
                    Fenvarex.EffectSystem.field.FieldInfo dst,
                    Fenvarex.EffectSystem.DrawInfo draw_info,
                    Fenvarex.EffectSystem.field.wind.Field field, 
                    EffectSystem.fileformat.BinaryFormat.EffectField_Wind res,
                    Fenvarex.MathUtil.matrix44 m)
                {
                    // NOP
                }
            }
        }
    }
}
}
