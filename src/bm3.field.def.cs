/*
 * Defines the contract every field kind implements. Initialize sets up from a resource, Update
 * runs per frame, Prepare applies the field's effect to a FieldInfo, and SwitchResource runs when
 * the resource changes. FieldInfo carries the position offset that fields add to in turn.
 * PrimitiveParam holds helpers that read a scalar scale from a parameter.
 */
namespace Fenvarex;
public partial class EffectSystem
{
    public partial class field
    {
        public interface Base
        {
            void Initialize(EffectSystem.fileformat.BinaryFormat.Base res, MathUtil.random random);
            void Update(EffectSystem.UpdateInfo update_info,
                EffectSystem.fileformat.BinaryFormat.Base res, EffectSystem.PrimitiveUpdateInfo pui);
            void Prepare(ref EffectSystem.field.FieldInfo field_info, EffectSystem.fileformat.BinaryFormat.Base res_b,
                EffectSystem.UpdateInfo update_info,
                EffectSystem.SceneObjects.RootNodeBase root, MathUtil.matrix44 parent_matrix,
                EffectSystem.Primitives.MatrixParam translate, float scale, float life_rate, MathUtil.vector3d prev_position);
            void SwitchResource(EffectSystem.fileformat.BinaryFormat.Base res_b, EffectSystem.fileformat.BinaryFormat.Base old_res_b, MathUtil.random random);
        };

        public struct PrimitiveParam
        {
            /// <summary>
            /// Takes only the X component of a matrix parameter's vector, so a non-uniform scale is
            /// read as its X part.
            /// </summary>
            public static float ScaleValue(EffectSystem.Primitives.MatrixParam param)
            {
                return param.value_.X;
            }
            public static float ScaleValue(EffectSystem.Primitives.ScalarParam param)
            {
                return param.value_;
            }
        }

        public class FieldInfo
        {
            public MathUtil.vector3d position_ = new MathUtil.vector3d();

            /// <summary>
            /// Clears the offset with set_unit, the start state before any field adds to it.
            /// </summary>
            public void Reset()
            {
                this.position_.set_unit();
            }

            /// <summary>
            /// Takes over another info's position offset through set.
            /// </summary>
            public void Derive(FieldInfo info)
            {
                position_.set(info.position_);
            }

            public MathUtil.vector3d Position() { return this.position_; }

        }
    }
}
