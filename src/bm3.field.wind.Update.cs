/*
 * Holds the wind field's persistent values and refreshes its parameters each frame. For magnitude,
 * direction, area and center, the resource states whether the value is constant or a curve, and
 * the matching policy writes it into this field. Prepare then reads these values and accumulates
 * speed_ and value_.
 */
namespace Fenvarex;
public partial class EffectSystem
{
    public partial class field
    {
        public partial class wind
        {
            public partial class Field : EffectSystem.field.Base
            {
                /// <summary>
                /// Displacement built up by Prepare. All of it is added to field_info on each
                /// enabled call.
                /// </summary>
                public MathUtil.vector3d value_ = new MathUtil.vector3d();
                /// <summary>
                /// Velocity. Each in-area Prepare call adds a wind step, and Prepare adds it to
                /// value_ on every enabled call.
                /// </summary>
                public MathUtil.vector3d speed_ = new MathUtil.vector3d();
                /// <summary>
                /// Wind direction. It need not have unit length, because Prepare normalizes a copy.
                /// </summary>
                public MathUtil.vector3d direction_ = new MathUtil.vector3d();
                /// <summary>
                /// Half-extent per axis of the box around position_ that IsInfluence tests.
                /// </summary>
                public MathUtil.vector3d area_ = new MathUtil.vector3d();
                /// <summary>
                /// Box center before the root's hierarchy matrix is applied.
                /// </summary>
                public MathUtil.vector3d position_ = new MathUtil.vector3d();
                public float magnitude_ = 0.0f;
                public float noise_ = 0.0f;

                public void Update(
                    EffectSystem.UpdateInfo update_info,
                    EffectSystem.fileformat.BinaryFormat.Base res_b, EffectSystem.PrimitiveUpdateInfo pui)
                {
                    MathUtil.ML_ASSERT(res_b.NodeType == EffectSystem.NodeTypeConst.NodeTypeConst_FieldWind);
                    fileformat.BinaryFormat.EffectField_Wind res = (fileformat.BinaryFormat.EffectField_Wind)res_b;

                    // Curve policies also receive pui, while constant ones get only update_info.
                    switch (res.Field_Magnitude_FieldMagnitudeType())
                    {
                        case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant:
                            policy.Implementations.Wind_Magnitude_Constant.Update(this, res, update_info);
                            break;
                        case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Curve:
                            policy.Implementations.Wind_Magnitude_Curve.Update(this, res, update_info, pui);
                            break;
                    }
                    switch (res.Field_Direction_FieldDirectionType())
                    {
                        case EffectSystem.FieldDirectionTypeConst.FieldDirectionTypeConst_Constant:
                            policy.Implementations.Wind_Direction_Constant.Update(this, res, update_info);
                            break;
                        case EffectSystem.FieldDirectionTypeConst.FieldDirectionTypeConst_Curve:
                            policy.Implementations.Wind_Direction_Curve.Update(this, res, update_info, pui);
                            break;
                    }
                    // An infinite area type matches no case, so area_ keeps its earlier value.
                    // IsInfluence does not read it then.
                    switch (res.Field_Area_FieldAreaType())
                    {
                        case EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Constant:
                            policy.Implementations.Wind_Area_Constant.Update(this, res, update_info);
                            break;
                        case EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Curve:
                            policy.Implementations.Wind_Area_Curve.Update(this, res, update_info, pui);
                            break;
                    }
                    // Unlike the vortex Update, this does not clear position_ first, so a type
                    // with no case keeps the previous center.
                    switch (res.Field_Position_FieldPosType())
                    {
                        case EffectSystem.FieldPosTypeConst.FieldPosTypeConst_Constant:
                            policy.Implementations.Wind_Position_Constant.Update(this, res, update_info);
                            break;
                        case EffectSystem.FieldPosTypeConst.FieldPosTypeConst_Curve:
                            policy.Implementations.Wind_Position_Curve.Update(this, res, update_info, pui);
                            break;
                    }
                }
            }
        }
    }
}
