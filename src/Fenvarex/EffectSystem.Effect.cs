/*
 * Runs one loaded effect by owning a SceneObjects.control.Root that it builds in Initialize from
 * the resource root, binary header and generation scale, then forwarding update, vertex building,
 * drawing, reset, expiry and per-instance settings to it. obj_root_ is null until Initialize runs,
 * so Initialize must come first. Draw wraps the root's own draw in a RenderStateManager
 * BeginRender/EndRender pair.
 */
using bmres = Fenvarex.EffectSystem.fileformat.BinaryFormat;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public class Effect
        {
            /// <summary>
            /// Scratch vector that receives the camera row in Draw; being static, it is one object
            /// shared by every Effect instance.
            /// </summary>
            private static MathUtil.vector3d t_v = new MathUtil.vector3d();

            private SceneObjects.control.Root obj_root_;

            public Effect() { }

            public bool Initialize(Resources.Root res_root, bmres.Header header, float gen_scale)
            {
                // A new root replaces any previous one each time Initialize is called, and it is
                // kept even when its Initialize returns false.
                obj_root_ = new SceneObjects.control.Root(res_root);
                return obj_root_.Initialize(res_root, header, gen_scale);
            }

            public void Update(UpdateInfo info)
            {
                // The assertion checks the root's own initialized state, which can be false when
                // Initialize returned false.
                MathUtil.ML_ASSERT(obj_root_.IsInitialized());                
                obj_root_.Update(info);
            }

            public void MakeVertex(DrawInfo info)
            {
                MathUtil.ML_ASSERT(obj_root_.IsInitialized());
                obj_root_.MakeVertex(info);
            }

            public void Draw(DrawInfo info)
            {
                MathUtil.ML_ASSERT(obj_root_.IsInitialized());
                RenderStateManager.instance().BeginRender(info);
                // Effects are drawn with an identity world matrix; placement comes from the matrix
                // and offset the root holds.
                RenderStateManager.instance().SetWorldMatrix(MathUtil.matrix44.Unit);
                // Row z of the inverse view matrix, written into t_v, is passed as the camera
                // direction.
                RenderStateManager.instance().SetCameraDirection(info.InverseViewMatrix().get_row(ref t_v, MathUtil.matrix44.row.z));
                obj_root_.Draw(info);
                RenderStateManager.instance().EndRender(info);
            }

            public bool IsExpired()
            {
                return obj_root_.IsExpired();
            }

            public void Reset(ResetInfo info)
            {
                obj_root_.Reset(info);
            }

            public void SetColorScale(MathUtil.color_rgba color_scale)
            {
                obj_root_.SetColorScale(color_scale);
            }

            public void SetColorScale(ref Microsoft.Xna.Framework.Vector4 color_scale)
            {
                obj_root_.SetColorScale(ref color_scale);
            }

            public void SetOffsetPosition(MathUtil.vector3d offset_position)
            {
                obj_root_.SetOffsetPosition(offset_position);
            }

            public void SetOffsetPosition(ref Microsoft.Xna.Framework.Vector4 offset_position)
            {
                obj_root_.SetOffsetPosition(ref offset_position);
            }

            public void RequestRetire()
            {
                obj_root_.RequestRetire();
            }

            public void SetMatrix(MathUtil.matrix44 matrix)
            {
                obj_root_.SetMatrix(matrix);
            }

            public void SetMatrix(ref Microsoft.Xna.Framework.Matrix matrix)
            {
                obj_root_.SetMatrix(ref matrix);
            }
        }

    }
}
