/*
 * Sets up a vortex field from its resource. It clears the accumulated displacement and the
 * per-call move, then runs one policy each for magnitude, area, center and axis, choosing the
 * constant or curve policy by the resource's type. Finally it normalizes the axis. Prepare keeps
 * adding field_direction_ into prim_pos_diff_addition and applies the total, so both start cleared
 * here.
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
                public void Initialize(EffectSystem.fileformat.BinaryFormat.Base res_b, MathUtil.random random)
                {
                    MathUtil.ML_ASSERT(res_b.NodeType == EffectSystem.NodeTypeConst.NodeTypeConst_FieldVortex);
                    fileformat.BinaryFormat.EffectField_Vortex res = (fileformat.BinaryFormat.EffectField_Vortex)res_b;

                    prim_pos_diff_addition.set_unit(); //!	エフェクトの移動に、影響を指せないトレース位置の補正をする
                    field_direction_.set_unit(); //!	接線方向の移動する量

                    // Each switch chooses constant or curve by the resource's type. A type with
                    // neither case leaves that value as it was.
                    switch (res.Field_Magnitude_FieldMagnitudeType())
                    {
                        case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant:
                            policy.Implementations.Vortex_Magnitude_Constant.Initialize(this, res, random);
                            break;
                        case FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Curve:
                            policy.Implementations.Vortex_Magnitude_Curve.Initialize(this, res, random);
                            break;
                    }
                    // An infinite area type has no case, so area_ keeps its value. Prepare does
                    // not read it for that type.
                    switch (res.Field_Area_FieldAreaType())
                    {
                        case FieldAreaTypeConst.FieldAreaTypeConst_Constant:
                            policy.Implementations.Vortex_Area_Constant.Initialize(this, res, random);
                            break;
                        case FieldAreaTypeConst.FieldAreaTypeConst_Curve:
                            policy.Implementations.Vortex_Area_Curve.Initialize(this, res, random);
                            break;
                    }
                    // The center is cleared before its policy runs, as Update also does each
                    // frame, so a type with no case leaves it reset.
                    position_.set_unit();
                    switch (res.Field_Position_FieldPosType())
                    {
                        case FieldPosTypeConst.FieldPosTypeConst_Constant:
                            policy.Implementations.Vortex_Position_Constant.Initialize(this, res, random);
                            break;
                        case FieldPosTypeConst.FieldPosTypeConst_Curve:
                            policy.Implementations.Vortex_Position_Curve.Initialize(this, res, random);
                            break;
                    }
                    // The axis policy runs last so the normalization below acts on the value it
                    // writes.
                    switch (res.Field_Axis_FieldAxisType())
                    {
                        case FieldAxisTypeConst.FieldAxisTypeConst_Constant:
                            policy.Implementations.Vortex_Axis_Constant.Initialize(this, res, random);
                            break;
                        case FieldAxisTypeConst.FieldAxisTypeConst_Curve:
                            policy.Implementations.Vortex_Axis_Curve.Initialize(this, res, random);
                            break;
                    }
                    // Normalized after the policy wrote the axis, so the rotation in Prepare uses
                    // a unit axis unless a later policy call changes it.
                    axis_.normalize();
                }
            }
        }
    }
}
