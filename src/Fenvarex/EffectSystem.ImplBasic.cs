/*
 * Provides the supporting types that carry state into effect initialization, update and drawing.
 * DrawInfo holds the camera matrices, renderer, fog and facing position, and Effect.Draw reads its
 * inverse view matrix. UpdateInfo holds the frame step and a child-generation scale, and
 * InitializeInfo pairs a scene root with a generation scale. texture.HandleBase binds a Texture2D
 * through RenderStateManager, and VertexManager is a single lazily created instance.
 */
using System;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public class FogInfo
        {
            /// <summary>
            /// Defaults are opaque white, start 0, end 1, near 1 and far 1000.
            /// </summary>
            public MathUtil.color_rgba color_ = new MathUtil.color_rgba(1, 1, 1, 1);
            public float start_ = 0;
            public float end_ = 1;
            public float near_ = 1;
            public float far_ = 1000;

            public FogInfo() { }
            /// <summary>
            /// Assigns all five values together; being private, it can only be called from inside
            /// FogInfo.
            /// </summary>
            private FogInfo(MathUtil.color_rgba color, float start, float end, float near_clip, float far_clip)
            {
                color_ = color;
                start_ = start;
                end_ = end;
                near_ = near_clip;
                far_ = far_clip;
            }
        }

        public class DrawInfo : DrawInfoPlatformDependency
        {
            protected RendererInfo renderer_info_;

            protected FogInfo fog_info_;

            /// <summary>
            /// These matrices are created with the object and are only filled through set, never
            /// reassigned in this class, so each getter returns the same instance every time.
            /// </summary>
            protected MathUtil.matrix44 inverse_view_matrix_ = new MathUtil.matrix44();
            protected MathUtil.matrix44 view_matrix_ = new MathUtil.matrix44();
            protected MathUtil.matrix44 proj_matrix_ = new MathUtil.matrix44();
            protected MathUtil.vector3d facing_position_ = new MathUtil.vector3d();

            public DrawInfo() { }
            public DrawInfo(MathUtil.matrix44 inverse_view_matrix, MathUtil.matrix44 view_matrix, MathUtil.matrix44 proj_matrix)
            {
                inverse_view_matrix_.set(inverse_view_matrix);
                view_matrix_.set(view_matrix);
                proj_matrix_.set(proj_matrix);
            }

            /// <summary>
            /// Same as the matrix44 constructor but fills the fields from XNA matrices passed by
            /// ref.
            /// </summary>
            public DrawInfo(ref Microsoft.Xna.Framework.Matrix inverse_view_matrix, ref Microsoft.Xna.Framework.Matrix view_matrix, ref Microsoft.Xna.Framework.Matrix proj_matrix)
            {
                inverse_view_matrix_.set(ref inverse_view_matrix);
                view_matrix_.set(ref view_matrix);
                proj_matrix_.set(ref proj_matrix);
            }


            /// <summary>
            /// Effect.Draw takes row z of this matrix as the camera direction.
            /// </summary>
            public MathUtil.matrix44 InverseViewMatrix() { return inverse_view_matrix_; }
            public void SetInverseViewMatrix(MathUtil.matrix44 m) { inverse_view_matrix_.set(m); }
            public void SetInverseViewMatrix(ref Microsoft.Xna.Framework.Matrix m)
            {
                inverse_view_matrix_.set(ref m);
            }

            public MathUtil.matrix44 ViewMatrix() { return view_matrix_; }
            public void SetViewMatrix(MathUtil.matrix44 m) { view_matrix_.set(m); }
            public void SetViewMatrix(ref Microsoft.Xna.Framework.Matrix m)
            {
                view_matrix_.set(ref m);
            }

            public MathUtil.matrix44 ProjectionMatrix() { return proj_matrix_; }
            public void SetProjectionMatrix(MathUtil.matrix44 m) { proj_matrix_.set(m); }
            public void SetProjectionMatrix(ref Microsoft.Xna.Framework.Matrix m)
            {
                proj_matrix_.set(ref m);
            }

            /// <summary>
            /// Returns null until SetRenderer has been called.
            /// </summary>
            public RendererInfo Renderer() { return renderer_info_; }
            public void SetRenderer(RendererInfo r) { renderer_info_ = r; }

            public void SetFacingPosition(MathUtil.vector3d position)
            {
                facing_position_.set(position);
            }

            public MathUtil.vector3d FacingPosition()
            {
                return facing_position_;
            }

            /// <summary>
            /// This hook and the two below return false unconditionally here.
            /// </summary>
            public bool OnSetRenderState(DrawInfo draw_info)
            {
                return false;
            }
            public bool OnSetShader(DrawInfo draw_info, ShaderInfo info)
            {
                return false;
            }

            public bool OnDraw(DrawInfo draw_info, VertexContext ctx)
            {
                return false;
            }

            /// <summary>
            /// Stores the reference itself, so later changes to the same FogInfo object show
            /// through GetFogInfo; until then the field is null.
            /// </summary>
            public void SetFogInfo(FogInfo fog_info)
            {
                fog_info_ = fog_info;
            }

            public FogInfo GetFogInfo()
            {
                return fog_info_;
            }

        }

        /// <summary>
        /// texture only nests HandleBase, which holds one Texture2D and binds it to a texture layer
        /// through RenderStateManager.
        /// </summary>
        public class texture
        {
            public texture() { }
            public class HandleBase
            {
                private Microsoft.Xna.Framework.Graphics.Texture2D texture;

                public HandleBase() { }
                public HandleBase(Microsoft.Xna.Framework.Graphics.Texture2D texture)
                {
                    SetTexture(texture);
                }
                public virtual void SetTexture(Microsoft.Xna.Framework.Graphics.Texture2D texture)
                {
                    this.texture = texture;
                }
                /// <summary>
                /// Binds the texture stored by SetTexture, which is null if the handle was built
                /// with the empty constructor and never set.
                /// </summary>
                public virtual void Bind(TextureLayer layer, DrawInfo draw_info)
                {
                    RenderStateManager.instance().SetTexture(this.texture, layer);
                }

                /// <summary>
                /// Binds the texture passed in and ignores the stored one; unlike the other Bind,
                /// this overload is not virtual.
                /// </summary>
                public void Bind(TextureLayer layer, DrawInfo draw_info, Microsoft.Xna.Framework.Graphics.Texture2D texture)
                {
                    RenderStateManager.instance().SetTexture(texture, layer);
                }
            }
        }

        /// <summary>
        /// Carries a node header, a resource index and a begin/end range of active primitives, and
        /// is the argument to the primitive update hooks in UpdateInfo.
        /// </summary>
        public struct PrimitiveInfo
        {
            private fileformat.BinaryFormat.NodeHeader node_header;
            private int resource_;
            private int active_primitive_begin_;
            private int active_primitive_end_;

            public PrimitiveInfo(fileformat.BinaryFormat.NodeHeader node_header, int resource, int active_primitive_begin, int active_primitive_end)
            {
                this.node_header = node_header;
                resource_ = resource;
                active_primitive_begin_ = active_primitive_begin;
                active_primitive_end_ = active_primitive_end;
            }
        }

        public class UpdateInfo
        {
            protected float generate_child_scale_;
            private float update_frame_;

            /// <summary>
            /// Both values start at 1.0, so an UpdateInfo built with this constructor steps one
            /// frame with an unscaled child count.
            /// </summary>
            public UpdateInfo()
            {
                generate_child_scale_ = 1.0f;
                SetUpdateFrame(1.0f);
            }

            public void SetUpdateFrame(float frame)
            {
                update_frame_ = frame;
            }

            public float GetUpdateFrame()
            {
                return update_frame_;
            }

            /// <summary>
            /// These hooks have empty bodies here, so they do nothing unless a subclass overrides
            /// them.
            /// </summary>
            public virtual void OnPrimitiveUpdateBegin(PrimitiveInfo info) { }
            public virtual void OnPrimitiveUpdateEnd(PrimitiveInfo info) { }

            public void SetGenerateChildScale(float scale)
            {
                // Clamps only the low end: -0.5 becomes 0, while 2.0 stays 2.0 because there is no
                // upper bound.
                generate_child_scale_ = MathUtil.maximum(0.0f, scale);
            }

            public float GenerateChildScale()
            {
                return generate_child_scale_;
            }
        }

        /// <summary>
        /// Every member, including the finalizer, has an empty body.
        /// </summary>
        public class RenderStateChangePolicy
        {
            public RenderStateChangePolicy() { }
            ~RenderStateChangePolicy() { }

            public void InitializeChangePolicy(RenderStateInitializeInfo info) { }
            public void FinalizeChangePolicy() { }
            public void PreBeginRender(DrawInfo draw_info) { }
            public void PostEndRender(DrawInfo draw_info) { }
        }

        public class InitializeInfo
        {
            private SceneObjects.RootNodeBase root_;
            private float gen_scale_;

            /// <summary>
            /// Leaves root_ null and gen_scale_ at 0 until Set is called.
            /// </summary>
            public InitializeInfo() { }
            public InitializeInfo(SceneObjects.RootNodeBase root, float gen_scale)
            {
                Set(root, gen_scale);
            }

            public void Set(SceneObjects.RootNodeBase root, float gen_scale)
            {
                root_ = root;
                gen_scale_ = gen_scale;
            }

            public SceneObjects.RootNodeBase Root()
            {
                return root_;
            }

            public float GenScale()
            {
                return gen_scale_;
            }
        }

        public partial class VertexManager : IDisposable
        {
            private VertexManagerInterface vmi_;

            /// <summary>
            /// Created on the first call and returned unchanged on every later call.
            /// </summary>
            public static VertexManager instance()
            {
                if (instance_ == null)
                {
                    instance_ = new VertexManager();
                }
                return instance_;
            }
            public void initialize()
            {
           
            }
            /// <summary>
            /// Private, so code outside VertexManager can only get the object through instance().
            /// </summary>
            private VertexManager()
            {}
        }
    }
}
