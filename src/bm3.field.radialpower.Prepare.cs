/*
 * Applies a radial force to a primitive. It builds the vector from the field center to the
 * primitive, whose position includes this field's displacement so far and earlier fields' offset.
 * It sets that vector's length to a signed magnitude, which damping and the distance can shrink.
 * It then adds the result to the displacement either directly or through a speed that keeps
 * growing. value_ and speed_ persist between calls, so the effect builds up over the steps.
 * SwitchResource reloads magnitude, area and center through the per-type policies. The scratch
 * vectors are static and shared by every instance.
 */
namespace Fenvarex;
public partial class EffectSystem
{
    public partial class field
    {
        public partial class radialpower
        {
            public partial class Field : EffectSystem.field.Base
            {
                public void Prepare(
                    ref EffectSystem.field.FieldInfo field_info, EffectSystem.fileformat.BinaryFormat.Base res_b,
                    EffectSystem.UpdateInfo update_info,
                    EffectSystem.SceneObjects.RootNodeBase root, MathUtil.matrix44 parent_matrix,
                    EffectSystem.Primitives.MatrixParam prim_translate, float scale, float life_rate, MathUtil.vector3d prev_position)
                {
                    MathUtil.ML_ASSERT(res_b.NodeType == EffectSystem.NodeTypeConst.NodeTypeConst_FieldRadialpower);
                    fileformat.BinaryFormat.EffectField_Radialpower res = (fileformat.BinaryFormat.EffectField_Radialpower)res_b;

                    // When the field is disabled, nothing is added to field_info, so the primitive
                    // gets none of this field's displacement on that call.
                    if (res.Basic_Meta_Enable())
                    {
                        // translate is the primitive translation in parent space, plus this
                        // field's displacement so far, plus the offset that earlier fields added.
                        translate.mul(prim_translate.value_, parent_matrix);
                        translate.add(value_);
                        translate.add(field_info.position_);

                        // The field center, carried into the hierarchy space that the root's
                        // matrix gives.
                        pos.mul(position_, root.GenerateTimeHierarchyParentMatrix());
                        // translate now points from the center to the primitive. A positive
                        // magnitude therefore pushes outward and a negative one pulls inward, and
                        // the length is the distance used for the area and damping tests.
                        translate.sub(pos);
                        float translate_length = translate.length();

                        //放射力場の広さ判定
                        if (res.Field_Area_FieldAreaType() == EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Infinit || translate_length < area_)
                        {
                            //力の大きさのパラメータから全線の大きさを設定
                            float magnitude = this.magnitude_;
                            // Damping divides the magnitude by damp times distance. It is skipped
                            // when either is zero, so that product is never zero. For example,
                            // magnitude 6, damp 0.5 and distance 4 give 6 / (0.5·4) = 3.
                            if (translate_length != 0.0f && res.Field_Magnitude_Damp() != 0.0f)
                            {
                                // Positive and negative results are kept apart so an infinite
                                // quotient is capped at the largest float of the same sign.
                                // float.MinValue is the most negative float.
                                magnitude = 0.0f < magnitude
                                    ? MathUtil.minimum(float.MaxValue, (magnitude * MathUtil.inverse(res.Field_Magnitude_Damp() * translate_length)))
                                    : MathUtil.maximum(float.MinValue, (magnitude * MathUtil.inverse(res.Field_Magnitude_Damp() * translate_length)));
                            }
                            // Caps the step length at the distance while keeping its sign. With
                            // distance 2 and magnitude 6 the step becomes 2, and with −6 it
                            // becomes −2, so a pull at most reaches the center.
                            if (translate_length < MathUtil.abs(magnitude))
                                magnitude = magnitude < 0.0f ? -translate_length : translate_length;

                            // translate becomes this step: the center-to-primitive direction
                            // scaled by the signed magnitude.
                            translate.normalize().mul(magnitude);

                            //位置に影響を設定している場合の計算
                            if (res.Field_Influence_FieldInfluenceType() == EffectSystem.FieldInfluenceTypeConst.FieldInfluenceTypeConst_Position)
                            {
                                // Position mode: each in-area call adds one step to value_, and
                                // the whole value_ is added to field_info.
                                value_.add(translate);
                                field_info.position_.add(value_);
                            }
                            //速度に影響を設定している場合の計算
                            else if (res.Field_Influence_FieldInfluenceType() == EffectSystem.FieldInfluenceTypeConst.FieldInfluenceTypeConst_Speed)
                            {
                                // Speed mode: the step accelerates speed_, and value_ grows by the
                                // whole speed, so the displacement grows faster on each call
                                // inside the area.
                                speed_.add(translate);
                                value_.add(speed_);
                                field_info.position_.add(value_);
                            }
                        }
                        else
                        {
                            // Outside the area no new force is added, but the displacement built
                            // so far still reaches the primitive. In speed mode, speed_ is not
                            // added to value_ here.
                            field_info.position_.add(value_);
                        }
                    }
                }

                // 外部の変数に依存した値を読む
                public void SwitchResource(EffectSystem.fileformat.BinaryFormat.Base res_b, EffectSystem.fileformat.BinaryFormat.Base old_res_b, MathUtil.random random)
                {
                    MathUtil.ML_ASSERT(res_b.NodeType == EffectSystem.NodeTypeConst.NodeTypeConst_FieldRadialpower);
                    fileformat.BinaryFormat.EffectField_Radialpower res = (fileformat.BinaryFormat.EffectField_Radialpower)res_b;
                    fileformat.BinaryFormat.EffectField_Radialpower old_res = (fileformat.BinaryFormat.EffectField_Radialpower)old_res_b;
                    // The policy matching each type in the new resource reloads magnitude, area
                    // and center, and also receives old_res. An infinite area type matches no area
                    // case, so no area policy runs.
                    switch (res.Field_Magnitude_FieldMagnitudeType())
                    {
                        case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant:
                            policy.Implementations.Radialpower_Magnitude_Constant.SwitchResource(this, res, old_res, random);
                            break;
                        case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Curve:
                            policy.Implementations.Radialpower_Magnitude_Curve.SwitchResource(this, res, old_res, random);
                            break;
                    }
                    switch (res.Field_Area_FieldAreaType())
                    {
                        case EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Constant:
                            policy.Implementations.Radialpower_Area_Constant.SwitchResource(this, res, old_res, random);
                            break;
                        case EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Curve:
                            policy.Implementations.Radialpower_Area_Curve.SwitchResource(this, res, old_res, random);
                            break;
                    }
                    switch (res.Field_CenterPosition_FieldPositionType())
                    {
                        case EffectSystem.FieldPositionTypeConst.FieldPositionTypeConst_Constant:
                            policy.Implementations.Radialpower_Position_Constant.SwitchResource(this, res, old_res, random);
                            break;
                        case EffectSystem.FieldPositionTypeConst.FieldPositionTypeConst_Curve:
                            policy.Implementations.Radialpower_Position_Curve.SwitchResource(this, res, old_res, random);
                            break;
                    }
                }

                /// <summary>
                /// Static scratch shared by every radialpower field. Prepare overwrites both
                /// vectors before reading them, so no value carries from one call to the next, but
                /// calls on different threads would collide on them.
                /// </summary>
                private static MathUtil.vector3d translate = new MathUtil.vector3d();
                private static MathUtil.vector3d pos = new MathUtil.vector3d();
            }
        }
    }
}
