/*
 * Sets up the billboard particle drawer. Initialize picks a per-vertex layout from the texture
 * draw type and allocates one dynamic vertex buffer per buffer slot, each with room for six
 * vertices per child, and then chooses the push delegates. SetDelegateFunction maps each of the
 * two texture layers' animation types to a texture pusher. It picks the position and color pushers
 * from the root's Bm2 flag and the blend type. Begin applies render state unless the draw info
 * handles it.
 */
namespace Fenvarex {
    using Microsoft.Xna.Framework.Graphics;

    public partial class EffectSystem {
        public partial class Drawing {
            /// Billboard描画
            public partial class Particle : Interface {
                /// <summary>
                /// Six vertices per particle, the same factor used when sizing each vertex buffer.
                /// </summary>
                const int VertexPerPrimitiveCount = 6;

                private Resources.Particle res_ = null;

                /// <summary>
                /// Index 0 holds texture layer 1 and index 1 holds layer 2, for both this array and
                /// tex_funcPush.
                /// </summary>
                private TextureAnimationTypeConst[] tex_type = new TextureAnimationTypeConst[2];
                private policy.Texture6.PushParticle[] tex_funcPush = new policy.Texture6.PushParticle[2];

                private policy.Position6.PushParticle pos_funcPush = null;
                private policy.Color6.PushParticle col_funcPush = null;

                private int vertex_element_size_ = 0;
                private int vertex_element_count_ = 0;

                /// <summary>
                /// One buffer per slot, created in Initialize with vertex_buffer_count entries.
                /// </summary>
                private DynamicVertexBuffer[] vertex_buffer_ = null;
                private int start_vertex_pointer_ = 0;

                public Particle() { }

                /// セットアップ
                public void Initialize(InitializeInfo info, fileformat.BinaryFormat.Base res, int max_child_count, int max_push_count, int vertex_buffer_count) {
                    vertex_buffer_ = new DynamicVertexBuffer[vertex_buffer_count];
                    res_ = (Resources.Particle)(res);

                    // Normal mapping uses a fixed 72-byte layout: 12 position, 16 color, 8 crop
                    // and 36 env bytes, which is 18 floats.
                    if (res_.Texture_Basic_TextureDrawType() == TextureDrawTypeConst.TextureDrawTypeConst_Normalmapping) {
                        vertex_element_size_ = 0;
                        vertex_element_size_ += 12;//pos
                        vertex_element_size_ += 16;//col
                        vertex_element_size_ += 8;//crop
                        vertex_element_size_ += 36;//env
                        vertex_element_count_ = 18;

                        // VertexBuffer作成
                        for( int i = 0; i < vertex_buffer_count; ++i ) {
                            // Each slot holds max_child_count * 6 vertices; for example, 100
                            // children give 600 vertices.
                            vertex_buffer_[i] = new DynamicVertexBuffer( RenderStateManager.instance().Device, GetDeclaration(VertexDeclarationType.VertexDeclaration_Normalmapping), (max_child_count) * 6, BufferUsage.None );
                        }
                    } else {
                        // ポリゴンになるように作る
                        int texture_num = TextureReferenceCount(res_.Texture_Basic_TextureDrawType());

                        // The 28 bytes are position (3 floats) and color (4 floats), and each
                        // texture adds 8 bytes (2 floats). One texture gives 36 bytes / 9 floats;
                        // two give 44 bytes / 11 floats.
                        vertex_element_size_ = 28 + (8 * (texture_num));//pos, col, tex
                        vertex_element_count_ = 7 + (2 * (texture_num));

                        // Only one or two referenced textures have a declaration; any other count
                        // asserts and leaves the buffers unallocated.
                        switch(texture_num) {
                            case 1: {
                                // VertexBuffer作成
                                for (int i = 0; i < vertex_buffer_count; ++i) {
                                    vertex_buffer_[i] = new DynamicVertexBuffer( RenderStateManager.instance().Device, GetDeclaration(VertexDeclarationType.VertexDeclaration_PCT), (max_child_count) * 6, BufferUsage.None );
                                }
                                break;
                            }
                            case 2: {
                                // VertexBuffer作成
                                for (int i = 0; i < vertex_buffer_count; ++i) {
                                    vertex_buffer_[i] = new DynamicVertexBuffer( RenderStateManager.instance().Device, GetDeclaration(VertexDeclarationType.VertexDeclaration_PCTT), (max_child_count) * 6, BufferUsage.None );
                                }
                                break;
                            }
                            default: {
                                MathUtil.ML_ASSERT(false);
                                break;
                            }
                        }
                    }

                    // Must follow the res_ assignment, because delegate selection reads the
                    // resource.
                    SetDelegateFunction( info );

                }//~Initialize

                private void SetDelegateFunction(InitializeInfo info)
                {
                    // Both layers get a pusher whatever the texture count; the switch on i maps 0
                    // to layer 1 and 1 to layer 2.
                    for (int i = 0; i < tex_funcPush.Length; ++i)
                    {
                        switch (i)
                        {
                            case 0:
                                tex_type[i] = res_.Texture_Layer1_TextureAnimationType();
                                break;
                            case 1:
                                tex_type[i] = res_.Texture_Layer2_TextureAnimationType();
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }

                        // Both layers use the Texture6 "1" pushers; an unknown animation type
                        // asserts and leaves that slot unset.
                        switch (tex_type[i])
                        {
                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Nothing:
                                tex_funcPush[i] = policy.Texture6.PushNothing1;
                                break;
                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Crop:
                                tex_funcPush[i] = policy.Texture6.PushCrop1;
                                break;
                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Scroll:
                                tex_funcPush[i] = policy.Texture6.PushScroll1;
                                break;
                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Pattern:
                                tex_funcPush[i] = policy.Texture6.PushPattern1;
                                break;
                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Transform:
                                tex_funcPush[i] = policy.Texture6.PushTransform1;
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }
                    }

                    {
                        // Under Bm2 the Bm2 billboard position pusher is always used, but the Bm2
                        // color pusher only for Add or Sub blending.
                        if (info.Root().IsEnabledBm2())
                        {
                            pos_funcPush = policy.Position6.Billboard.PushBm2;

                            if (res_.Blend_Basic_BlendType() == BlendTypeConst.BlendTypeConst_Add || res_.Blend_Basic_BlendType() == BlendTypeConst.BlendTypeConst_Sub)
                            {
                                col_funcPush = policy.Color6.PushBm2;
                            }
                            else
                            {
                                col_funcPush = policy.Color6.Push;
                            }
                        }
                        else
                        {
                            pos_funcPush = policy.Position6.Billboard.Push;
                            col_funcPush = policy.Color6.Push;
                        }
                    }
                }//~SetDelegateFunction

                // Draw系
                public void Begin(DrawInfo draw_info)
                {
                    // Only when OnSetRenderState returns false does the manager apply this
                    // resource's render state.
                    if (!draw_info.OnSetRenderState(draw_info))
                    {
                        RenderStateManager.instance().OnRenderState(draw_info, res_);
                    }
                }
            }
        }//~draw
    }
}
