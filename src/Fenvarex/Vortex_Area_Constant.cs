/*
 * Gives a vortex field a constant area. Initialize copies the resource's initial area into the
 * field, and Update and Prepare leave it alone, so the area holds for the field's whole lifetime.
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
                public class Vortex_Area_Constant
                {
                    public static void Initialize(
                        Fenvarex.EffectSystem.field.vortex.Field field,
                        EffectSystem.fileformat.BinaryFormat.EffectField_Vortex res,
                        Fenvarex.MathUtil.random random)
                    {
                        // The resource is read only here, so a changed resource value reaches the
                        // field only if Initialize runs again.
                        field.area_ = res.Field_Area_Initial();
                    }
                    public static void Update(
                        Fenvarex.EffectSystem.field.vortex.Field field,
                        EffectSystem.fileformat.BinaryFormat.EffectField_Vortex res,
                        Fenvarex.EffectSystem.UpdateInfo update_info)
                    {
                        // NOP
                    }
                    public static void Prepare(
                        Fenvarex.EffectSystem.field.FieldInfo dst,
                        Fenvarex.EffectSystem.DrawInfo draw_info,
                        Fenvarex.EffectSystem.field.vortex.Field field,
                        EffectSystem.fileformat.BinaryFormat.EffectField_Vortex res,
                        Fenvarex.MathUtil.matrix44 m)
                    {
                        // NOP
                    }
                    /// <summary>
                    /// field.area_ is not changed here, so after a resource swap it keeps its
                    /// earlier value.
                    /// </summary>
                    public static void SwitchResource(
                        Fenvarex.EffectSystem.field.vortex.Field field,
                        EffectSystem.fileformat.BinaryFormat.EffectField_Vortex res,
                        EffectSystem.fileformat.BinaryFormat.EffectField_Vortex old_res,
                        Fenvarex.MathUtil.random random)
                    {
                        if (old_res.Field_Area_FieldAreaType() == Fenvarex.EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Constant)
                        {
                        }
                    }
                }
            }
        }
    }

}
