/*
 * Sets up a collision field from its loaded resource. After checking the node type, it hands this
 * field, the resource and the random source to the plane, sphere or cube setup that matches the
 * resource's shape type. It then resets the detection result and the position difference.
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
                public void Initialize(EffectSystem.fileformat.BinaryFormat.Base res_b, MathUtil.random random)
                {
                    // Asserts that the resource is a collision node, because the cast on the next
                    // line depends on it.
                    MathUtil.ML_ASSERT(res_b.NodeType == EffectSystem.NodeTypeConst.NodeTypeConst_FieldCollision);
                    fileformat.BinaryFormat.EffectField_Collision res = (fileformat.BinaryFormat.EffectField_Collision)res_b;

                    // A shape type other than plane, sphere or cube matches no case, so no shape
                    // setup runs and only the two resets below take effect.
                    switch (res.Field_Basic_FieldCollisionShapeType())
                    {
                        case FieldCollisionShapeTypeConst.FieldCollisionShapeTypeConst_Plane:
                            policy.Implementations.Collision_Plane.Initialize(this, res, random);
                            break;
                        case FieldCollisionShapeTypeConst.FieldCollisionShapeTypeConst_Sphere:
                            policy.Implementations.Collision_Sphere.Initialize(this, res, random);
                            break;
                        case FieldCollisionShapeTypeConst.FieldCollisionShapeTypeConst_Cube:
                            policy.Implementations.Collision_Cube.Initialize(this, res, random);
                            break;
                    }
                    // These resets run after the shape setup, so they override any value that
                    // setup may have written to these fields. 0 here means nothing detected.
                    this.detected_flag_ = 0.0f;
                    // pos_diff_ is cleared with set_unit, the same call FieldInfo.Reset uses for
                    // its position.
                    this.pos_diff_.set_unit();
                }
            }
        }
    }
}
