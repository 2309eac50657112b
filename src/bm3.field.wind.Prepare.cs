/*
 * Applies a wind field. It finds the primitive's position, including this field's displacement and
 * earlier fields' offset, and finds the field center. When the primitive lies inside the box
 * around the center, it adds one wind step along the normalized direction to speed_. On every
 * enabled call the speed then feeds the displacement value_, which is applied to field_info. The
 * primitive therefore accelerates while inside the box and keeps drifting at its reached speed
 * outside it. A resource switch changes nothing.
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
                public void Prepare(
                    ref EffectSystem.field.FieldInfo field_info, EffectSystem.fileformat.BinaryFormat.Base res_b,
                    EffectSystem.UpdateInfo update_info,
                    EffectSystem.SceneObjects.RootNodeBase root, MathUtil.matrix44 parent_matrix,
                    EffectSystem.Primitives.MatrixParam translate, float scale, float life_rate, MathUtil.vector3d prev_position)
                {
                    MathUtil.ML_ASSERT(res_b.NodeType == EffectSystem.NodeTypeConst.NodeTypeConst_FieldWind);
                    fileformat.BinaryFormat.EffectField_Wind res = (fileformat.BinaryFormat.EffectField_Wind)res_b;

                    if (res.Basic_Meta_Enable())
                    {
                        // Primitive translation in parent space, plus the displacement so far,
                        // plus earlier fields' offset.
                        prim_pos.mul(translate.value_, parent_matrix);
                        prim_pos.add(this.value_);
                        prim_pos.add(field_info.position_);

                        // Box center, carried by the root's hierarchy matrix.
                        field_pos.mul(position_, root.GenerateTimeHierarchyParentMatrix());

                        // area_ holds a half-size per axis, so the test is an axis-aligned box,
                        // not a sphere.
                        if (IsInfluence(res, prim_pos, field_pos, this.area_))
                        {
                            // direction_ is copied into dir before normalizing, so direction_
                            // stays as the policy set it.
                            dir.set(this.direction_);
                            dir.normalize();
                            // Step length = magnitude_ / scale × frames with scale influence, or
                            // magnitude_ × frames without it. For example, 3 / 2 × 1 = 1.5.
                            wind.mul(dir, res.Field_Magnitude_ScaleInfluence() ? magnitude_ / scale * update_info.GetUpdateFrame() : magnitude_ * update_info.GetUpdateFrame());
                            speed_.add(wind);
                        }
                        // Runs whether or not the primitive was inside, so the speed already
                        // reached keeps moving it outside the box.
                        value_.add(speed_);
                        field_info.position_.add(value_);
                    }
                }

                public void SwitchResource(EffectSystem.fileformat.BinaryFormat.Base res_b, EffectSystem.fileformat.BinaryFormat.Base old_res_b, MathUtil.random random)
                {
                    // Only the assert and the casts run, so wind keeps all its values when the
                    // resource changes.
                    MathUtil.ML_ASSERT(res_b.NodeType == EffectSystem.NodeTypeConst.NodeTypeConst_FieldWind);
                    fileformat.BinaryFormat.EffectField_Wind res = (fileformat.BinaryFormat.EffectField_Wind)res_b;
                    fileformat.BinaryFormat.EffectField_Wind old_res = (fileformat.BinaryFormat.EffectField_Wind)old_res_b;
                }

                /// <summary>
                /// Inclusive box test, so a point on a face counts as inside. For example, with
                /// center (0,0,0) and area (1,2,1), the point (1,2,0) is in and (1.1,0,0) is out.
                /// An infinite area type always passes.
                /// </summary>
                private static bool IsInfluence(fileformat.BinaryFormat.EffectField_Wind res, MathUtil.vector3d prim_position, MathUtil.vector3d field_position, MathUtil.vector3d area)
                {
                    if (!(res.Field_Area_FieldAreaType() == EffectSystem.FieldAreaTypeConst.FieldAreaTypeConst_Infinit))
                    {
                        // min and max are static scratch, reset and then set to center − area and
                        // center + area.
                        min.set_unit();
                        min.sub(field_position, area);
                        if (prim_position.X < min.X) return false;
                        if (prim_position.Y < min.Y) return false;
                        if (prim_position.Z < min.Z) return false;

                        max.set_unit();
                        max.add(field_position, area);
                        if (prim_position.X > max.X) return false;
                        if (prim_position.Y > max.Y) return false;
                        if (prim_position.Z > max.Z) return false;
                    }
                    return true;
                }
                /// <summary>
                /// Static scratch shared by every wind field. Each is written before it is read
                /// within a call.
                /// </summary>
                private static MathUtil.vector3d field_pos = new MathUtil.vector3d();
                private static MathUtil.vector3d prim_pos = new MathUtil.vector3d();
                private static MathUtil.vector3d wind = new MathUtil.vector3d();
                private static MathUtil.vector3d dir = new MathUtil.vector3d();

                private static MathUtil.vector3d min = new MathUtil.vector3d();
                private static MathUtil.vector3d max = new MathUtil.vector3d();
            }
        }
    }
}
