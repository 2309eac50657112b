/*
 * Holds the state a collision field keeps between calls: shape vectors, a bounding sphere, a
 * detection result, a position difference and a scratch vector. Its per-frame Update has an empty
 * body, so all shown changes to this state happen in Initialize and Prepare.
 */
namespace Fenvarex;
public partial class EffectSystem
{
    public partial class field
    {
        public partial class collision
        {
            /// <summary>
            /// A sphere given by a center and a size. Prepare rewrites center_ on every call.
            /// </summary>
            public class BoundingSphere
            {
                public float size_ = 0.0f;
                public MathUtil.vector3d center_ = new MathUtil.vector3d();
            }

            public partial class Field : EffectSystem.field.Base
            {
                public MathUtil.vector3d value_ = new MathUtil.vector3d();
                public MathUtil.vector3d plane_ = new MathUtil.vector3d();
                public MathUtil.vector3d size_ = new MathUtil.vector3d();
                public MathUtil.vector3d position_ = new MathUtil.vector3d();
                public MathUtil.vector3d slope_ = new MathUtil.vector3d();
                public BoundingSphere bounding_ = new BoundingSphere();
                // メモリを節約するため衝突検知フラグというか判定。1:true 0:false
                public float detected_flag_ = 0.0f;
                public MathUtil.vector3d pos_diff_ = new MathUtil.vector3d();

                /// <summary>
                /// Has an empty body, so collision fields change nothing in the per-frame update.
                /// </summary>
                public void Update(
                    EffectSystem.UpdateInfo update_info,
                    EffectSystem.fileformat.BinaryFormat.Base res_b, EffectSystem.PrimitiveUpdateInfo pui)
                {
                }
                /// <summary>
                /// Scratch vector for the translation that Prepare transforms. It is per instance,
                /// so collision fields do not share it.
                /// </summary>
                public MathUtil.vector3d temp = new MathUtil.vector3d();
            }
        }
    }
}
