/*
 * Draws each child of a model emitter as its own model instance. Initialize picks a matrix-push
 * delegate and a color-push delegate from the model type, the root's Bm2 flag and the blend type.
 * PushRange uses them to write one 22-float record per active node into the shared float vertex
 * stream: 16 matrix floats, 4 color floats and 2 texture-scroll floats. End reads those records
 * back from the same stream offset, loads each into the shader info and calls ModelRenderer once
 * per child. When lighting is off, End saves the directional light before the loop and restores it
 * afterwards.
 */
namespace Fenvarex {
    using System.Collections.Generic;

    public partial class EffectSystem {
        public partial class Drawing {
            // モデル描画(EmitterTypeConst.EmitterTypeConst_Model)
            public class Model : Interface {
                /// <summary>
                /// Static scratch values shared by every Model drawer; End reuses them for each
                /// child instead of allocating new ones.
                /// </summary>
                static MathUtil.vector3d tex_scroll = new MathUtil.vector3d();
                static MathUtil.matrix44 t_mat = new MathUtil.matrix44();
                static MathUtil.color_rgba t_color = new MathUtil.color_rgba();
                static ModelDrawInfo t_mdi = new ModelDrawInfo();
                /// <summary>
                /// Holds the directional light captured in End when lighting is disabled, so it can
                /// be put back once all children are drawn.
                /// </summary>
                static RenderDevicePolicyBase.DirectionalLight backup_light = new RenderDevicePolicyBase.DirectionalLight();

                const int VertexPerPrimitiveCount = 1;

                /// <summary>
                /// Chosen in Initialize; writes one primitive's 16-float world matrix at the offset
                /// PushRange passes.
                /// </summary>
                private policy.Matrix1.MatrixPush mat_funcPush;

                /// <summary>
                /// Writes the 4 color floats; the Bm2 variant is used only for additive or
                /// subtractive blending on a Bm2 root.
                /// </summary>
                private policy.Color1.PushModel col_funcPush;

                private Resources.Model res_ = null;
                private int vertex_element_size_ = 0;
                private int vertex_element_count_ = 0;

                public Model() { }

                // セットアップ
                public void Initialize(InitializeInfo info, fileformat.BinaryFormat.Base res, int max_child_count, int max_push_count, int vertex_buffer_count)
                {
                    // A resource that is not a Resources.Model makes this cast throw
                    // InvalidCastException; every later setting is read through res_.
                    res_ = (Resources.Model)(res);

                    // 88 bytes = 22 floats of 4 bytes. Floats 0-15 are the matrix, 16-19 the RGBA
                    // color and 20-21 the texture scroll X/Y, matching the offsets PushRange
                    // writes and End reads.
                    vertex_element_size_ = 88;
                    vertex_element_count_ = 22;

                    // 最初にマトリクス用の関数ポインタをセットする
                    if (info.Root().IsEnabledBm2())
                    {
                        // Bm2 roots get the Bm2 matrix pushers; the plain branch maps the same
                        // five model types to the non-Bm2 pushers.
                        switch (res_.Detail_Basic_ModelType())
                        {
                            case ModelTypeConst.ModelTypeConst_Billboard:
                                mat_funcPush = EffectSystem.Drawing.policy.Matrix1.Billboard.PushBm2;
                                break;
                            case ModelTypeConst.ModelTypeConst_Standard:
                                mat_funcPush = EffectSystem.Drawing.policy.Matrix1.Standard.PushBm2;
                                break;
                            case ModelTypeConst.ModelTypeConst_Facing:
                                mat_funcPush = EffectSystem.Drawing.policy.Matrix1.Facing.PushBm2;
                                break;
                            case ModelTypeConst.ModelTypeConst_Directional:
                                mat_funcPush = EffectSystem.Drawing.policy.Matrix1.Directional.PushBm2;
                                break;
                            case ModelTypeConst.ModelTypeConst_DirectionalPolyline:
                                mat_funcPush = EffectSystem.Drawing.policy.Matrix1.DirectionalPolyline.PushBm2;
                                break;
                            default:
                                // An unknown model type only trips the assertion and leaves
                                // mat_funcPush as it was.
                                MathUtil.ML_ASSERT(false);
                                break;
                        }

                        // Under Bm2 only Add and Sub blending get the Bm2 color pusher; every
                        // other blend type, and every non-Bm2 root, uses the plain one.
                        if (res_.Blend_Basic_BlendType() == BlendTypeConst.BlendTypeConst_Add || res_.Blend_Basic_BlendType() == BlendTypeConst.BlendTypeConst_Sub)
                        {
                            col_funcPush = EffectSystem.Drawing.policy.Color1.PushBm2;
                        }
                        else
                        {
                            col_funcPush = EffectSystem.Drawing.policy.Color1.Push;
                        }
                    }
                    else
                    {
                        switch (res_.Detail_Basic_ModelType())
                        {
                            case ModelTypeConst.ModelTypeConst_Billboard:
                                mat_funcPush = EffectSystem.Drawing.policy.Matrix1.Billboard.Push;
                                break;
                            case ModelTypeConst.ModelTypeConst_Standard:
                                mat_funcPush = EffectSystem.Drawing.policy.Matrix1.Standard.Push;
                                break;
                            case ModelTypeConst.ModelTypeConst_Facing:
                                mat_funcPush = EffectSystem.Drawing.policy.Matrix1.Facing.Push;
                                break;
                            case ModelTypeConst.ModelTypeConst_Directional:
                                mat_funcPush = EffectSystem.Drawing.policy.Matrix1.Directional.Push;
                                break;
                            case ModelTypeConst.ModelTypeConst_DirectionalPolyline:
                                mat_funcPush = EffectSystem.Drawing.policy.Matrix1.DirectionalPolyline.Push;
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }
                        col_funcPush = EffectSystem.Drawing.policy.Color1.Push;
                    }
                }//~Initialize

                // Draw系
                public void Begin(DrawInfo draw_info)
                {
                    // OnSetRenderState lets the draw info apply its own state; only when it
                    // returns false does RenderStateManager apply this resource's state.
                    if (!draw_info.OnSetRenderState(draw_info))
                    {
                        RenderStateManager.instance().OnRenderState(draw_info, res_);
                    }
                }
                public void End(DrawInfo draw_info, ShaderInfo si, VertexContext ctx, int child_count, int push_count) {
                    // Counts child_count primitives, one per model instance drawn below.
                    ProfileManager.instance().Draw_AddPrimitiveProcessCount(EmitterTypeConst.EmitterTypeConst_Model, child_count);

                    RenderStateManager render_state = RenderStateManager.instance();

                    // Only texture layer 1 addressing and filtering are set; the draw type is then
                    // forced to Basic for model drawing.
                    render_state.SetTextureAddressType(draw_info, TextureLayer.First, res_.Model_TextureLayer1_TextureAddressType(), false);
                    render_state.SetTextureFilterType(draw_info, TextureLayer.First, res_.Model_TextureLayer1_TextureFilterType(), false);

                    // この描画に関しては，明示的にtextureDarawTypeを構造体に対して設定
                    {
                        render_state.SetTextureDrawType(TextureDrawTypeConst.TextureDrawTypeConst_Basic);
                    }

                    // Shared
                    {
                        // Fog and lighting flags go into the shader info that every child in the
                        // loop below shares.
                        si.fog_influence_ = res_.Material_DrawControl_FogEffect();
                        si.lighting_ = res_.Material_DrawControl_Lighting();
                        // ライトは，あらかじめキャプチャ & コンテキストバックアップしておく
                        if ( ! res_.Material_DrawControl_Lighting() ) {
                            render_state.GetDirectionalLight(ref backup_light);
                            // The saved light is restored after the loop under the same condition,
                            // so this check and the restore must stay in step.
                            render_state.NonDirectionalLight();
                        }
                    }

                    // ドロードロー!
                    float[] stream = VertexManager.instance().VertexBuffer();
                    // ctx.Buffer() is a byte offset; dividing by 4 gives a float index. For
                    // example, byte 880 becomes float 220, where the first child's record starts.
                    int p = ctx.Buffer() / 4;
                    {
                        // Both scratch values are reset before the per-child reads.
                        tex_scroll.set_unit();
                        t_mat.set_unit();
                        {
                            // Child i's record starts at p + 22*i; for example, child 2 reads
                            // floats p+44 to p+65. With child_count 0 nothing is drawn, but the
                            // light restore and state resets below still run.
                            for (int i = 0; i != child_count; ++i)
                            {
                                t_mat.set(
                                    stream[p + vertex_element_count_ * i + 0],
                                    stream[p + vertex_element_count_ * i + 1],
                                    stream[p + vertex_element_count_ * i + 2],
                                    stream[p + vertex_element_count_ * i + 3],
                                    stream[p + vertex_element_count_ * i + 4],
                                    stream[p + vertex_element_count_ * i + 5],
                                    stream[p + vertex_element_count_ * i + 6],
                                    stream[p + vertex_element_count_ * i + 7],
                                    stream[p + vertex_element_count_ * i + 8],
                                    stream[p + vertex_element_count_ * i + 9],
                                    stream[p + vertex_element_count_ * i + 10],
                                    stream[p + vertex_element_count_ * i + 11],
                                    stream[p + vertex_element_count_ * i + 12],
                                    stream[p + vertex_element_count_ * i + 13],
                                    stream[p + vertex_element_count_ * i + 14],
                                    stream[p + vertex_element_count_ * i + 15]);
                                // Floats 16-19 of the record are the color col_funcPush wrote.
                                t_color.R = stream[p + vertex_element_count_ * i + 16];
                                t_color.G = stream[p + vertex_element_count_ * i + 17];
                                t_color.B = stream[p + vertex_element_count_ * i + 18];
                                t_color.A = stream[p + vertex_element_count_ * i + 19];
                                // Floats 20-21 are the scroll ModelTexture1.Push wrote; Z and W
                                // are fixed at 0 and 1.
                                tex_scroll.X = stream[p + vertex_element_count_ * i + 20];
                                tex_scroll.Y = stream[p + vertex_element_count_ * i + 21];
                                tex_scroll.Z = 0.0f;
                                tex_scroll.W = 1.0f;
                            
                                // The shader info gets this child's matrix and scroll before the
                                // renderer call.
                                si.world_matrix_ = t_mat;
                                si.texture_scroll_ = tex_scroll;

                                // テクスチャアニメーションは無視して，強引に0フレーム目を描画する
                                t_mdi.frame_ = 0;

                                {
                                    // The record's color becomes the diffuse color, and the model
                                    // is looked up by the resource's model name for every child.
                                    t_mdi.diffuse_color_ = t_color;
                                    ModelRenderer.instance().Draw(res_.Model_Basic_ModelName(), t_mdi, draw_info, si);
                                }
                            }
                        }
                    }

                    // Restores the light saved before the loop, only in the case where it was
                    // replaced.
                    if (!res_.Material_DrawControl_Lighting())
                    {
                        render_state.SetDirectionalLight(backup_light);
                    }

                    // Resets scroll and world matrix to unit so later draws do not inherit the
                    // last child's values.
                    render_state.SetTexture0Scroll(MathUtil.vector3d.Unit);
                    render_state.SetWorldMatrix(MathUtil.matrix44.Unit);
                }

                /// <summary>
                /// Writes one 22-float record per active node. The c-th record belongs to
                /// prim[active_node_index_array[index_begin + c]], so only nodes listed in that
                /// index range are written, in that order.
                /// </summary>
                public void PushRange(
                    List<Primitives.model.Primitive> prim,
                    int active_node_count,
                    List<int> active_node_index_array,
                    int index_begin,
                    DrawInfo draw_info,
                    PacketDrawInfo packet_draw_info,
                    Resources.Model res,
                    int vertex_offset,
                    bool is_enabled_bm2)
                {
                    float[] stream = VertexManager.instance().VertexBuffer();
                    // vertex_offset arrives in bytes and becomes a float index, the same
                    // conversion End uses.
                    vertex_offset /= 4;

                    for (int c = 0; c < active_node_count; ++c)
                    {
                        int prim_index = active_node_index_array[index_begin + c];
                        var p = prim[prim_index];
                        // Matrix goes at +0, color at +16 and texture scroll at +20, each given
                        // the 22-float stride; the offset then moves to the next record.
                        mat_funcPush(stream, vertex_offset, p, draw_info, res, packet_draw_info, vertex_element_count_);
                        col_funcPush(stream, vertex_offset + 16, p, draw_info, res, packet_draw_info, vertex_element_count_);
                        policy.ModelTexture1.Push(stream, vertex_offset + 20, p, draw_info, res_, packet_draw_info, vertex_element_count_);
                        vertex_offset += vertex_element_count_;
                    }
                }

                // Vertex系
                public int VertexBufferSize(int child_count) { return child_count * vertex_element_size_; }
                /// <summary>
                /// push_count plays no part: a model needs one 88-byte record per child, so 10
                /// children take 880 bytes.
                /// </summary>
                public int VertexBufferSize(int child_count, int push_count) { return VertexBufferSize(child_count); }
                public int TotalVertexBufferSize(int child_count, int push_count) { return VertexBufferSize(child_count); }
                public void GetVertexInfo(VertexInfo info, int child_count, int push_count)
                {
                    // One element per child and one element per primitive.
                    info.SetCount(child_count);
                    info.SetSize(vertex_element_size_);
                    info.SetCountPerPrimitive(1);
                }
                public void BeginMakeVertex(SceneObjects.RootNodeBase root, int emitter_index) { }	// 何もしない
                public void EndMakeVertex(SceneObjects.RootNodeBase root, int emitter_index) { }	// 何もしない
                public void PrepareBeginMakeVertex(SceneObjects.RootNodeBase root, int emitter_index) { }	// 何もしない
                public void PrepareEndMakeVertex(SceneObjects.RootNodeBase root, int emitter_index) { }	// 何もしない

                /// <summary>
                /// Reports the resource's display flag; the drawer keeps no visibility state of its
                /// own.
                /// </summary>
                public bool Visibility()
                {
                    return res_.Basic_Meta_Display();
                }

            }
        }//~draw
    }
}
