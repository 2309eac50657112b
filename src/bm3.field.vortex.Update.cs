/*
 * Holds the vortex field's persistent values and its per-frame update. The update refreshes area
 * and center through the policy for each parameter's constant or curve type. Magnitude and axis
 * are not touched here. Initialize sets them, and the policies that Prepare calls update them.
 */
namespace Fenvarex;
public partial class EffectSystem
{
    public partial class field
    {
        public partial class vortex
        {
            public partial class Field : EffectSystem.field.Base
            {
                /// <summary>
                /// Prepare's damping writes back into this value, so it can differ from what a
                /// policy last set.
                /// </summary>
                public float magnitude_ = 0.0f;
                public float noise_ = 0.0f;
                public float area_ = 0.0f;
                /// <summary>
                /// Initialize normalizes it after the axis policy has run.
                /// </summary>
                public MathUtil.vector3d axis_ = new MathUtil.vector3d();
                public MathUtil.vector3d position_ = new MathUtil.vector3d();

                //! ベクトルの移動量保障用フィールド
                public MathUtil.vector3d prim_pos_diff_addition = new MathUtil.vector3d();
                //! 速度ベクトルの保持
                public MathUtil.vector3d field_direction_ = new MathUtil.vector3d();

                public void Update(
                    EffectSystem.UpdateInfo update_info,
                    EffectSystem.fileformat.BinaryFormat.Base res_b, EffectSystem.PrimitiveUpdateInfo pui)
                {
                    MathUtil.ML_ASSERT(res_b.NodeType == EffectSystem.NodeTypeConst.NodeTypeConst_FieldVortex);
                    fileformat.BinaryFormat.EffectField_Vortex res = (fileformat.BinaryFormat.EffectField_Vortex)res_b;

                    // An infinite area type has no case, so area_ stays as it was. Prepare's
                    // short-circuit test does not read it then.
                    switch (res.Field_Area_FieldAreaType())
                    {
                        case EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Constant:
                            policy.Implementations.Vortex_Area_Constant.Update(this, res, update_info);
                            break;
                        case EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Curve:
                            policy.Implementations.Vortex_Area_Curve.Update(this, res, update_info, pui);
                            break;
                    }
                    // Cleared before the position policy runs, so a type with no case leaves the
                    // center at the reset value instead of last frame's.
                    position_.set_unit();
                    switch (res.Field_Position_FieldPosType())
                    {
                        case EffectSystem.FieldPosTypeConst.FieldPosTypeConst_Constant:
                            policy.Implementations.Vortex_Position_Constant.Update(this, res, update_info);
                            break;
                        case EffectSystem.FieldPosTypeConst.FieldPosTypeConst_Curve:
                            policy.Implementations.Vortex_Position_Curve.Update(this, res, update_info, pui);
                            break;
                    }
                }
            }
        }
    }
}
