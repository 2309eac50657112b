/*
 * Applies a swirling force to a primitive. It locates the primitive and the vortex center and
 * measures the squared distance from the primitive to the axis line. When that distance is nonzero
 * and inside the area, it rotates the primitive about the axis by an angle built from magnitude,
 * scale and frame count. The resulting move goes into field_direction_ and is added to
 * prim_pos_diff_addition, which persists and is applied to field_info on each enabled call.
 * Policies chosen by type supply magnitude and axis. In centripetal mode the move is rescaled to
 * the angle value. The scratch vectors and the rotation matrix are static.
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
                public void Prepare(ref EffectSystem.field.FieldInfo field_info, EffectSystem.fileformat.BinaryFormat.Base res_b,
                    EffectSystem.UpdateInfo update_info,
                    EffectSystem.SceneObjects.RootNodeBase root, MathUtil.matrix44 parent_matrix,
                    EffectSystem.Primitives.MatrixParam translate, float prim_scale, float life_rate, MathUtil.vector3d prev_position)
                {
                    MathUtil.ML_ASSERT(res_b.NodeType == EffectSystem.NodeTypeConst.NodeTypeConst_FieldVortex);
                    fileformat.BinaryFormat.EffectField_Vortex res = (fileformat.BinaryFormat.EffectField_Vortex)res_b;

                    if (res.Basic_Meta_Enable())
                    {
                        // The primitive translation in parent space plus earlier fields' offset. W
                        // is then set to 1 for the matrix operations that follow.
                        prim_pos.mul(translate.value_, parent_matrix);
                        prim_pos.add(field_info.position_);
                        prim_pos.W = 1.0f;

                        // Vortex center, carried by the root's hierarchy matrix.
                        field_pos.mul(position_, root.GenerateTimeHierarchyParentMatrix());

                        // Adds this field's displacement so far, so the distance and the rotation
                        // use the place the vortex has already moved the primitive to.
                        prim_pos.add(prim_pos_diff_addition);

                        // Kept squared so the area test can compare against area_ squared without
                        // a square root.
                        float dist_sq = DistanceSqOfPointRay(prim_pos, field_pos, axis_);
                        // At zero distance the primitive lies on the axis, and no new move is
                        // computed. The field_direction_ left from an earlier call is still added
                        // below.
                        if (dist_sq != 0)
                        {
                            // An infinite area skips the radius check. Otherwise area_ 3, for
                            // example, admits any dist_sq below 9.
                            if (res.Field_Area_FieldAreaType() == EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Infinit || dist_sq < area_ * area_)
                            {
                                //! 影響を受けるなら流体力場の接線方向を求める

                                PrimitiveDrawInfo pdi = new PrimitiveDrawInfo();
                                // pdi is passed only to the curve policies below.
                                pdi.life_rate_ = life_rate;
                                pdi.random_seed_ = EffectSystem.SceneObjects.RootNodeBase.RandomSeed();

                                //! 求心力ならば、流体力場の法線方向(基板から注目点へ向かうベクトル)を求める

                                if (res.Field_Magnitude_CentripetalForce())
                                {
                                    // Centripetal mode calls PrepareAddition, which gets neither
                                    // field_info nor the parent matrix. The other mode calls
                                    // Prepare with both.
                                    switch (res.Field_Magnitude_FieldMagnitudeType())
                                    {
                                        case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant:
                                            policy.Implementations.Vortex_Magnitude_Constant.PrepareAddition(this, res);
                                            break;
                                        case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Curve:
                                            policy.Implementations.Vortex_Magnitude_Curve.PrepareAddition(this, res, pdi);
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (res.Field_Magnitude_FieldMagnitudeType())
                                    {
                                        case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Constant:
                                            policy.Implementations.Vortex_Magnitude_Constant.Prepare(field_info, this, res, parent_matrix);
                                            break;
                                        case EffectSystem.FieldMagnitudeTypeConst.FieldMagnitudeTypeConst_Curve:
                                            policy.Implementations.Vortex_Magnitude_Curve.Prepare(field_info, this, res, parent_matrix, pdi);
                                            break;
                                    }
                                }
                                // The axis policy runs in both modes and after the magnitude
                                // policy, so axis_ is current before the rotation uses it.
                                switch (res.Field_Axis_FieldAxisType())
                                {
                                    case EffectSystem.FieldAxisTypeConst.FieldAxisTypeConst_Constant:
                                        policy.Implementations.Vortex_Axis_Constant.Prepare(field_info, this, res, parent_matrix);
                                        break;
                                    case EffectSystem.FieldAxisTypeConst.FieldAxisTypeConst_Curve:
                                        policy.Implementations.Vortex_Axis_Curve.Prepare(field_info, this, res, parent_matrix, pdi);
                                        break;
                                }

                                //! 渦の軸が正規化されているならば、処理する

                                if (!axis_.is_unit())
                                {
                                    // The damped value is written back into magnitude_ rather than
                                    // a local, so the next call starts from it unless a magnitude
                                    // policy sets it again. For example, magnitude_ 2, damp 0.25
                                    // and dist_sq 4 give 2 / (0.25·2) = 4.
                                    if (res.Field_Magnitude_Damp() != 0.0f)
                                    {
                                        magnitude_ = 0.0f < magnitude_
                                            ? MathUtil.minimum(float.MaxValue, (magnitude_ * MathUtil.inverse(res.Field_Magnitude_Damp() * MathUtil.sqrtf(dist_sq))))
                                            : MathUtil.maximum(float.MinValue, (magnitude_ * MathUtil.inverse(res.Field_Magnitude_Damp() * MathUtil.sqrtf(dist_sq))));
                                    }

                                    float magnitude = 0.0f;
                                    float scale = 1.0f;

                                    // 流体場から影響を受ける位置までの距離がスケールに影響を受けるか否か
                                    if (res.Field_Magnitude_ScaleInfluence())
                                    {
                                        // With scale influence the angle is divided by the
                                        // primitive scale. A zero scale gives a factor of 0,
                                        // meaning no rotation instead of a division by zero.
                                        scale = prim_scale != 0.0f ? MathUtil.inverse(prim_scale) : 0.0f;
                                    }

                                    // Angle = magnitude_ × scale factor × frames in this update.
                                    // For example, 0.1 × 0.5 × 2 = 0.1.
                                    magnitude = magnitude_ * scale * update_info.GetUpdateFrame();

                                    // Saves the position before rotation so the move can be
                                    // measured afterwards.
                                    prim_pos_org.set(prim_pos);

                                    // 垂直方向に回転し始めるために、回転行列を作る
                                    rot.set_rot_axis(magnitude, axis_);

                                    // 基準点の原点への移動
                                    prim_pos.sub(field_pos);
                                    // 座標の回転
                                    prim_pos.mul(rot);
                                    // 基準点の移動を戻す
                                    prim_pos.add(field_pos);

                                    // The move is the rotated point minus the original, a chord
                                    // around the axis. It replaces the previous field_direction_
                                    // rather than adding to it.
                                    field_direction_.sub(prim_pos, prim_pos_org);

                                    // In centripetal mode the chord keeps its direction, but its
                                    // length is replaced by the angle value.
                                    if (res.Field_Magnitude_CentripetalForce())
                                    {
                                        field_direction_.normalize();
                                        field_direction_.mul(magnitude);
                                    }
                                }
                            }
                        }
                        // Each enabled call adds field_direction_ to the persistent total and then
                        // applies the whole total. The offset given to field_info is therefore the
                        // sum of every move so far.
                        prim_pos_diff_addition.add(field_direction_);
                        field_info.position_.add(prim_pos_diff_addition);
                    }
                }

                public void SwitchResource(
                    EffectSystem.fileformat.BinaryFormat.Base res_b, EffectSystem.fileformat.BinaryFormat.Base old_res_b, MathUtil.random random)
                {
                    // Only the assert and the casts run, so nothing is reloaded when the resource
                    // switches.
                    MathUtil.ML_ASSERT(res_b.NodeType == EffectSystem.NodeTypeConst.NodeTypeConst_FieldVortex);
                    fileformat.BinaryFormat.EffectField_Vortex res = (fileformat.BinaryFormat.EffectField_Vortex)res_b;
                    fileformat.BinaryFormat.EffectField_Vortex old_res = (fileformat.BinaryFormat.EffectField_Vortex)old_res_b;
                }

                /// <summary>
                /// Returns the squared distance from a point to the line through ray_start along
                /// dir: the squared length of the point vector minus its squared projection on dir.
                /// For example, a vector of (3,4,0) with dir (1,0,0) gives 25 − 9 = 16. The
                /// projection is not clamped, so points behind ray_start are measured to the
                /// extended line. dir must have nonzero length.
                /// </summary>
                private static float DistanceSqOfPointRay(MathUtil.vector3d point, MathUtil.vector3d ray_start, MathUtil.vector3d dir)
                {
                    vec.sub(point, ray_start);

                    float dot = vec.dot(dir);
                    return vec.length_sq() - dot * dot / dir.length_sq();
                }

                /// <summary>
                /// Static scratch shared by every vortex field. Each call writes field_pos,
                /// prim_pos, vec and prim_pos_org before reading them.
                /// </summary>
                private static MathUtil.vector3d field_pos = new MathUtil.vector3d();
                private static MathUtil.vector3d prim_pos = new MathUtil.vector3d();
                private static MathUtil.vector3d vec = new MathUtil.vector3d();
                private static MathUtil.vector3d line = new MathUtil.vector3d();
                /// <summary>
                /// Rebuilt from the angle and axis_ before each rotation.
                /// </summary>
                private static MathUtil.matrix44 rot = new MathUtil.matrix44();
                private static MathUtil.vector3d prim_pos_org = new MathUtil.vector3d();
            }
        }
    }
}
