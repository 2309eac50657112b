/*
 * Model handle for MonoGame. It defines a vertex layout and a material type and keeps the parsed
 * header and a list of model buffers. It passes loading and direct drawing to the m3dg model code
 * together with this handle. CreateList, AddModelBuffer and the two accessors build and read the
 * buffer list.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
namespace Fenvarex;

public partial class EffectSystem
{
    public partial class model
    {
        public partial class M3dgModelHandle : HandleBase
        {
            /// <summary>
            /// Twelve 4-byte floats make up the 48 bytes that SizeInBytes returns: position,
            /// normal, RGBA color and UV.
            /// </summary>
            public struct VertexType
            {
                public float x, y, z;
                public float nx, ny, nz;
                public float r, g, b, a;
                public float u, v;

                public static int SizeInBytes() { return 48; }
            }

            public class Material
            {
                public MathUtil.color_rgba diffuse_;
                public MathUtil.color_rgba specular_;
                public MathUtil.color_rgba emission_;
                public float specular_power_;

                /// <summary>
                /// Gives the three colors new objects and sets the power to zero. set calls this
                /// while diffuse_ is still null.
                /// </summary>
                public void initialize()
                {
                    diffuse_ = new MathUtil.color_rgba();
                    specular_ = new MathUtil.color_rgba();
                    emission_ = new MathUtil.color_rgba();
                    specular_power_ = 0f;
                }

                /// <summary>
                /// Copies values into this material's own color objects. Only diffuse_ is checked
                /// for null, so the three colors are created together by initialize.
                /// </summary>
                public void set(Material m)
                {
                    if (diffuse_ == null) { initialize(); } // これを入れないとNullExceptionになる。
                    diffuse_.set(m.diffuse_);
                    specular_.set(m.specular_);
                    emission_.set(m.emission_);
                    specular_power_ = m.specular_power_;
                }
            }


            /// <summary>
            /// Filled by the m3dg Initialize through the ref argument and later passed to
            /// DrawDirect.
            /// </summary>
            protected Fenvarex.m3dg.fileformat.m3r.Header header_ = null;
            /// <summary>
            /// Null until CreateList runs, so AddModelBuffer, GetModelBuffer and ListCount throw a
            /// NullReferenceException before then.
            /// </summary>
            protected List<ModelBuffer> model_buffers_ = null;


            public void Initialize(byte[] image, GraphicsDevice device)
            {
                Fenvarex.m3dg.model.Initialize(ref header_, image, device, this);
            }

            public void CreateList()
            {
                this.model_buffers_ = new List<ModelBuffer>();
            }

            public void AddModelBuffer(ModelBuffer b) { this.model_buffers_.Add(b); }
            /// <summary>
            /// The index is not checked here. List throws ArgumentOutOfRangeException outside the
            /// range 0 to Count−1.
            /// </summary>
            public ModelBuffer GetModelBuffer(int i) { return this.model_buffers_[i]; }
            public int ListCount() { return this.model_buffers_.Count; }


            /// <summary>
            /// Asserts that the render state manager is initialized, then draws directly with this
            /// handle's header.
            /// </summary>
            public override void Draw(EffectSystem.ModelDrawInfo mdi, DrawInfo draw_info, ShaderInfo shader_info)
            {
                MathUtil.ML_ASSERT(RenderStateManager.instance().IsInitialized());
                Fenvarex.m3dg.model.DrawDirect(this.header_, mdi, draw_info, shader_info, this);
            }

            public M3dgModelHandle() : base() { }
        }
    }
}
