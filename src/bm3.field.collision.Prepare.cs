/*
 * Prepares a collision field on each step. It places the bounding sphere's center at the
 * primitive's translation, carried into the parent's space, plus the offset that earlier fields
 * collected in field_info. It then passes the rest to the plane, sphere or cube routine for the
 * resource's shape. A resource switch does nothing for this field kind.
 */
namespace Fenvarex;
public partial class EffectSystem
{
    public partial class field
    {
        public partial class collision
        {
            public partial class Field : EffectSystem.field.Base
            {
                public void Prepare(
                    ref EffectSystem.field.FieldInfo field_info, EffectSystem.fileformat.BinaryFormat.Base res_b,
                    EffectSystem.UpdateInfo update_info,
                    EffectSystem.SceneObjects.RootNodeBase root, MathUtil.matrix44 parent_matrix,
                    EffectSystem.Primitives.MatrixParam translate, float scale, float life_rate, MathUtil.vector3d prev_position)
                {
                    MathUtil.ML_ASSERT(res_b.NodeType == EffectSystem.NodeTypeConst.NodeTypeConst_FieldCollision);
                    fileformat.BinaryFormat.EffectField_Collision res = (fileformat.BinaryFormat.EffectField_Collision)res_b;

                    // temp is an instance scratch vector, so each collision field has its own.
                    // After this call it holds the translation multiplied by the parent matrix.
                    temp.mul(translate.value_, parent_matrix);
                    // The center is set before the shape switch, so the shape routine, which
                    // receives this field, gets this step's center instead of the previous one.
                    this.bounding_.center_.add(temp, field_info.position_);
                    // A shape type outside the three cases leaves only the bounding center updated
                    // for this step.
                    switch (res.Field_Basic_FieldCollisionShapeType())
                    {
                        case FieldCollisionShapeTypeConst.FieldCollisionShapeTypeConst_Plane:
                            policy.Implementations.Collision_Plane.Prepare(field_info, this, res, parent_matrix, translate, scale, life_rate, prev_position);
                            break;
                        case FieldCollisionShapeTypeConst.FieldCollisionShapeTypeConst_Sphere:
                            policy.Implementations.Collision_Sphere.Prepare(field_info, this, res, parent_matrix, translate, scale, life_rate, prev_position);
                            break;
                        case FieldCollisionShapeTypeConst.FieldCollisionShapeTypeConst_Cube:
                            policy.Implementations.Collision_Cube.Prepare(field_info, this, res, parent_matrix, translate, scale, life_rate, prev_position);
                            break;
                    }
                }

                /// <summary>
                /// Has an empty body, so switching resources leaves every collision field value as
                /// it was.
                /// </summary>
                public void SwitchResource(EffectSystem.fileformat.BinaryFormat.Base res_b, EffectSystem.fileformat.BinaryFormat.Base old_res_b, MathUtil.random random)
                {
                }
            }
        }
    }
}
