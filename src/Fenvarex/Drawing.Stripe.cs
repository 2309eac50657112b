/*
 * Builds and draws ribbon-shaped stripes in which every node contributes two vertices and the
 * whole stripe is drawn as one triangle strip. Initialize fixes the vertex layout and allocates
 * per-slot dynamic vertex buffers. SetDelegateFunction chooses position, color and texture pushers
 * from the stripe type, Bm2 flag, blend type and texture animation types. PushRange writes node
 * pairs into the shared float stream; BeginMakeVertex and EndMakeVertex bracket that writing and
 * copy the end vertices. PrepareBeginMakeVertex and PrepareEndMakeVertex bracket the range
 * uploaded into the slot MakeVertexIndex selects. End sets shaders and draws from the slot
 * DrawIndex selects.
 */
namespace Fenvarex {
    using System.Collections.Generic;
    using Microsoft.Xna.Framework.Graphics;
    using DrawTypeConst = EffectSystem.BlendTypeConst;

    public partial class EffectSystem {
        public partial class Drawing {
            // 帯(Stripe)描画
            public partial class Stripe : Interface {
                // セットアップ
                public void Initialize(InitializeInfo info, fileformat.BinaryFormat.Base res, int max_child_count, int max_push_count, int vertex_buffer_count) {
                    // One vertex buffer per slot; the upload and the draw pick their slot through
                    // MakeVertexIndex and DrawIndex.
                    vertex_buffer_ = new DynamicVertexBuffer[vertex_buffer_count];
                    this.res_ = (Resources.Stripe)(res);

                    // Normal mapping uses 72 bytes per vertex (12 position, 16 color, 8 crop, 36
                    // env), which is 18 floats.
                    if (res_.Texture_Basic_TextureDrawType() == TextureDrawTypeConst.TextureDrawTypeConst_Normalmapping) {
                        vertex_element_size_ = 0;
                        vertex_element_size_ += 12;//pos
                        vertex_element_size_ += 16;//col
                        vertex_element_size_ += 8;//crop
                        vertex_element_size_ += 36;//env

                        vertex_element_count_ = 18;
                        
                        // VertexBuffer作成
                        for( int i = 0; i < vertex_buffer_count; ++i ) {
                            // Room for two vertices per child plus two per push; for example, 30
                            // children and 2 pushes give 64 vertices.
                            vertex_buffer_[i] = new DynamicVertexBuffer( RenderStateManager.instance().Device, GetDeclaration(VertexDeclarationType.VertexDeclaration_Normalmapping), ( max_child_count + max_push_count ) * 2, BufferUsage.None );
                        }

                    } else {
                        // ポリゴンになるように作る
                        int texture_num = TextureReferenceCount(res_.Texture_Basic_TextureDrawType());
                        // Position (3 floats) and color (4 floats) take 28 bytes, and each texture
                        // adds 2 floats. One texture gives 36 bytes / 9 floats; two give 44 bytes
                        // / 11 floats. PushRange writes at the matching float offsets 0, 3, 7 and
                        // 9.
                        vertex_element_size_ = 28 + (8 * (texture_num));//pos, col, tex
                        vertex_element_count_ = 7 + (2 * (texture_num));

                        // Counts other than 1 or 2 assert and leave the vertex_buffer_ entries
                        // null.
                        switch(texture_num) {
                            case 1: {
                                // VertexBuffer作成
                                for (int i = 0; i < vertex_buffer_count; ++i) {
                                    vertex_buffer_[i] = new DynamicVertexBuffer( RenderStateManager.instance().Device, GetDeclaration(VertexDeclarationType.VertexDeclaration_PCT), ( max_child_count + max_push_count ) * 2, BufferUsage.None );
                                }
                                break;
                            }
                            case 2: {
                                // VertexBuffer作成
                                for (int i = 0; i < vertex_buffer_count; ++i) {
                                    vertex_buffer_[i] = new DynamicVertexBuffer( RenderStateManager.instance().Device, GetDeclaration(VertexDeclarationType.VertexDeclaration_PCTT), ( max_child_count + max_push_count ) * 2, BufferUsage.None );
                                }
                                break;
                            }
                            default: {
                                MathUtil.ML_ASSERT(false);
                                break;
                            }
                        }
                    }
                    
                    // Runs after res_ is set because every choice it makes reads the resource.
                    SetDelegateFunction(info);

                }//~Initialize
                private void SetDelegateFunction(InitializeInfo info)
                {
                    // 最初にマトリックス用の関数ポインタをセットする
                    if (info.Root().IsEnabledBm2())
                    {
                        // Each of the three stripe types has a Bm2 and a plain position pusher; an
                        // unknown type asserts and leaves pos_funcPush unchanged.
                        switch (res_.Detail_Basic_StripeType())
                        {
                            case StripeTypeConst.StripeTypeConst_Billboard:
                                pos_funcPush = EffectSystem.Drawing.policy.Position2.Billboard.PushBm2;
                                break;
                            case StripeTypeConst.StripeTypeConst_Polygon:
                                pos_funcPush = EffectSystem.Drawing.policy.Position2.Polygon.PushBm2;
                                break;
                            case StripeTypeConst.StripeTypeConst_Facing:
                                pos_funcPush = EffectSystem.Drawing.policy.Position2.Facing.PushBm2;
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }
                        // The Bm2 color pusher is used only for Add or Sub blending on a Bm2 root;
                        // every other case uses the plain one.
                        if (res_.Blend_Basic_BlendType() == DrawTypeConst.BlendTypeConst_Add || res_.Blend_Basic_BlendType() == DrawTypeConst.BlendTypeConst_Sub)
                        {
                            col_funcPush = EffectSystem.Drawing.policy.Color2.PushBm2;
                        }
                        else
                        {
                            col_funcPush = EffectSystem.Drawing.policy.Color2.Push;
                        }
                    }
                    else
                    {
                        switch (res_.Detail_Basic_StripeType())
                        {
                            case StripeTypeConst.StripeTypeConst_Billboard:
                                pos_funcPush = EffectSystem.Drawing.policy.Position2.Billboard.Push;
                                break;
                            case StripeTypeConst.StripeTypeConst_Polygon:
                                pos_funcPush = EffectSystem.Drawing.policy.Position2.Polygon.Push;
                                break;
                            case StripeTypeConst.StripeTypeConst_Facing:
                                pos_funcPush = EffectSystem.Drawing.policy.Position2.Facing.Push;
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }
                        col_funcPush = EffectSystem.Drawing.policy.Color2.Push;
                    }

                    {
                        // Layer 1 maps to the Texture2 "1" pushers and layer 2 to the "2" pushers.
                        // Both are assigned even when only one texture is referenced, though
                        // PushRange calls the second only when two are.
                        int i = 0;
                        tex_type[i] = res_.Texture_Layer1_TextureAnimationType();
                        switch (tex_type[i])
                        {
                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Nothing:
                                tex_funcPush[i] = EffectSystem.Drawing.policy.Texture2.PushNothing1;
                                break;
                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Crop:
                                tex_funcPush[i] = EffectSystem.Drawing.policy.Texture2.PushCrop1;
                                break;
                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Scroll:
                                tex_funcPush[i] = EffectSystem.Drawing.policy.Texture2.PushScroll1;
                                break;
                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Pattern:
                                tex_funcPush[i] = EffectSystem.Drawing.policy.Texture2.PushPattern1;
                                break;
                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Transform:
                                tex_funcPush[i] = EffectSystem.Drawing.policy.Texture2.PushTransform1;
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }

                        ++i;

                        tex_type[i] = res_.Texture_Layer2_TextureAnimationType();
                        switch (tex_type[i])
                        {
                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Nothing:
                                tex_funcPush[i] = EffectSystem.Drawing.policy.Texture2.PushNothing2;
                                break;
                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Crop:
                                tex_funcPush[i] = EffectSystem.Drawing.policy.Texture2.PushCrop2;
                                break;
                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Scroll:
                                tex_funcPush[i] = EffectSystem.Drawing.policy.Texture2.PushScroll2;
                                break;
                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Pattern:
                                tex_funcPush[i] = EffectSystem.Drawing.policy.Texture2.PushPattern2;
                                break;
                            case TextureAnimationTypeConst.TextureAnimationTypeConst_Transform:
                                tex_funcPush[i] = EffectSystem.Drawing.policy.Texture2.PushTransform2;
                                break;
                            default:
                                MathUtil.ML_ASSERT(false);
                                break;
                        }
                    }
                }

                // Draw系
                public void Begin(DrawInfo draw_info)
                {
                    if (!draw_info.OnSetRenderState(draw_info))
                    {
                        RenderStateManager.instance().OnRenderState(draw_info, res_);
                    }
                }
                public void End(DrawInfo draw_info, ShaderInfo si, VertexContext ctx, int child_count, int push_count) {
                    if (child_count < 2) return;	// 線でしかないので

                    // Profiling counts two vertices per child and per push, push_count primitives
                    // and one array draw; stripes with fewer than two children return before this.
                    ProfileManager.instance().Draw_AddVertexProcessCount((child_count + push_count) * 2);
                    ProfileManager.instance().Draw_AddPrimitiveProcessCount(EmitterTypeConst.EmitterTypeConst_Stripe, push_count);
                    ProfileManager.instance().Draw_AddVertexArrayDrawCount(1);

                    // Shader上書き
                    if (!draw_info.OnSetShader(draw_info, si)) {
                        RenderStateManager render_state = RenderStateManager.instance();

                        render_state.SetShaderType(draw_info, res_);
                        render_state.SetShaderValue(draw_info, si, res_);

                        TextureDrawTypeConst texture_draw_type = res_.Texture_Basic_TextureDrawType();

                        render_state.SetTextureLayer1(draw_info, res_);
                        // When the second layer cannot be bound, the draw type drops to Basic
                        // instead of the resource's draw type.
                        if(!render_state.SetTextureLayer2(draw_info, res_)) {
                            texture_draw_type = TextureDrawTypeConst.TextureDrawTypeConst_Basic;//上書き
                        }
                        render_state.SetTextureDrawType(texture_draw_type);
                        
                        render_state.Apply();
                    }

                    // ドロードロー!
                    ctx.SetStride( vertex_element_size_);
                    // The context carries stride, vertex count ((child_count + push_count) * 2)
                    // and the triangle-strip type for both the OnDraw hook and the default draw.
                    ctx.SetVertexCount( (child_count + push_count) * 2 );
                    ctx.SetPrimType(PrimitiveType.TriangleStrip);

                    // If OnDraw does not handle the draw, the slot chosen by DrawIndex is bound,
                    // drawn and unbound.
                    if (!draw_info.OnDraw(draw_info, ctx)) {
                        int vertex_buffer_index = VertexManager.instance().DrawIndex();
                        draw_info.Renderer().Device.SetVertexBuffer(vertex_buffer_[vertex_buffer_index]);
                        // The start vertex is the byte distance of the context's buffer from its
                        // top divided by the stride; for example, a 720-byte distance with a
                        // 36-byte stride starts at vertex 20. The primitive count comes from the
                        // context for the vertex count.
                        draw_info.Renderer().Device.DrawPrimitives(ctx.PrimType(), ( ctx.Buffer() - ctx.BufferTop() ) / vertex_element_size_, ctx.PrimitiveCount(ctx.VertexCount()));
                        // Unbinding afterwards leaves no stripe buffer attached for the next draw.
                        draw_info.Renderer().Device.SetVertexBuffer(null);
                    }
                }

                /// <summary>
                /// Writes two vertices per active node into the shared float stream, the second
                /// vertex_element_count_ floats after the first, so each node advances the offset
                /// by twice the element count.
                /// </summary>
                public void PushRange(
                    List<Primitives.stripe.Primitive> prim,
                    int active_node_count,
                    List<int> active_node_index_array,
                    int index_begin,
                    DrawInfo draw_info,
                    PacketDrawInfo packet_draw_info,
                    Resources.Stripe res,
                    int vertex_offset,
                    bool is_enabled_bm2 ){
                    float[] stream = EffectSystem.VertexManager.instance().VertexBuffer();
                    // Converts the byte offset to a float index.
                    vertex_offset /= 4;

                    // Spreads a 0-to-1 value along the whole stripe. With 5 active children denom
                    // is 1/4 = 0.25, so a packet whose index_ is 2 starts at 0.5 and steps to 0.75
                    // and 1.0 for its next nodes. The maximum with 1 means a single child gives
                    // denom 1 instead of dividing by zero.
                    float denom = MathUtil.inverse( MathUtil.maximum( 1.0f, packet_draw_info.all_active_child_count_ - 1 ) );
                    float offset_base = packet_draw_info.index_;
                    float offset = offset_base * denom;

                    // Normal mapping writes position at +0, color at +3 and only the first texture
                    // pusher at +7.
                    if (res_.Texture_Basic_TextureDrawType() == TextureDrawTypeConst.TextureDrawTypeConst_Normalmapping) {
                        // カーテンとしてのNormalmapping
                        for( int a = 0; a < active_node_count; ++a, offset += denom ) {
                            int prim_index = active_node_index_array[index_begin + a];
                            var p = prim[prim_index];
                            pos_funcPush( stream, vertex_offset, p, draw_info, res, packet_draw_info, vertex_element_count_ );
                            col_funcPush( stream, vertex_offset + 3, p, draw_info, res, packet_draw_info, vertex_element_count_ );
                            tex_funcPush[0]( stream, vertex_offset + 7, p, draw_info, res_, packet_draw_info, vertex_element_count_, offset );
                            vertex_offset += vertex_element_count_ * 2;
                        }
                    }
                    else {
                        // ポリゴンの生成
                        {
                            // The count here comes from the res parameter; counts above 2 match
                            // neither branch and nothing is written.
                            int texture_num = TextureReferenceCount(res.Texture_Basic_TextureDrawType());
                            if (texture_num <= 1) {
                                for( int a = 0; a < active_node_count; ++a, offset += denom ) {
                                    int prim_index = active_node_index_array[index_begin + a];
                                    var p = prim[prim_index];
                                    pos_funcPush( stream, vertex_offset, p, draw_info, res, packet_draw_info, vertex_element_count_ );
                                    col_funcPush( stream, vertex_offset + 3, p, draw_info, res, packet_draw_info, vertex_element_count_ );
                                    tex_funcPush[0]( stream, vertex_offset + 7, p, draw_info, res_, packet_draw_info, vertex_element_count_, offset );
                                    vertex_offset += vertex_element_count_ * 2;
                                }
                            }
                            else if(texture_num <= 2) {
                                for( int a = 0; a < active_node_count; ++a, offset += denom ) {
                                    int prim_index = active_node_index_array[index_begin + a];
                                    var p = prim[prim_index];
                                    pos_funcPush( stream, vertex_offset, p, draw_info, res, packet_draw_info, vertex_element_count_ );
                                    col_funcPush( stream, vertex_offset + 3, p, draw_info, res, packet_draw_info, vertex_element_count_ );
                                    tex_funcPush[0]( stream, vertex_offset + 7, p, draw_info, res_, packet_draw_info, vertex_element_count_, offset );
                                    // The second layer's coordinates follow the first at +9.
                                    tex_funcPush[1]( stream, vertex_offset + 9, p, draw_info, res_, packet_draw_info, vertex_element_count_, offset );
                                    vertex_offset += vertex_element_count_ * 2;
                                }
                            }
                        }
                    }//~texture num
                }

                // Vertex系
                public int VertexBufferSize(int child_count) { return child_count * 2 * vertex_element_size_; }
                /// <summary>
                /// Two vertices per child and per push, times the stride; for example, 10 children,
                /// 1 push and 36 bytes give 792 bytes. The one-argument overload leaves pushes out.
                /// </summary>
                public int VertexBufferSize(int child_count, int push_count) { return (child_count + push_count) * 2 * vertex_element_size_; }
                public int TotalVertexBufferSize(int child_count, int push_count) { return (child_count + push_count) * 2 * vertex_element_size_; }

                public void GetVertexInfo(VertexInfo info, int child_count, int push_count)
                {
                    // Counts only child vertices, two per child, and two per primitive; push_count
                    // is not used here.
                    info.SetCount(2 * child_count);
                    info.SetSize(vertex_element_size_);
                    info.SetCountPerPrimitive(2);
                }
                public void BeginMakeVertex(SceneObjects.RootNodeBase root, int emitter_index)
                {
                    // Keeps the byte offset that root returns at the start of vertex writing;
                    // EndMakeVertex treats it as the stripe's first vertex.
                    vertex_first_ = root.VertexBuffer(emitter_index, vertex_element_size_);
                }
                public void EndMakeVertex(SceneObjects.RootNodeBase root, int emitter_index)
                {
                    // Queries the offset again after writing; a result of 0 or less skips the
                    // copies.
                    int i = root.VertexBuffer(emitter_index, vertex_element_size_);
                    if (0 < i)
                    {
                        float[] stream = VertexManager.instance().VertexBuffer();

                        int first = vertex_first_ / 4;
                        int last = i / 4;

                        // The first vertex is overwritten with the one after it, and the vertex at
                        // the end offset gets the one before it, so both ends repeat a neighbour.
                        Copy(stream, first, first + vertex_element_count_);
                        Copy(stream, last, last - vertex_element_count_);
                    }
                }

                private void Copy(float[] stream, int dst_pointer, int src_pointer)
                {
                    // Copies one vertex, vertex_element_size_ / 4 floats (9 for a 36-byte layout),
                    // from src to dst within the same stream.
                    for (int i = vertex_element_size_ / 4, j = 0; j < i; ++j)
                    {
                        stream[dst_pointer + j] = stream[src_pointer + j];
                    }
                }

                // prepare系
                public void PrepareBeginMakeVertex(SceneObjects.RootNodeBase root, int emitter_index)
                {
                    // Records the starting byte offset, asked with a size of 0;
                    // PrepareEndMakeVertex uploads from here.
                    start_vertex_pointer_ = root.VertexBuffer(emitter_index, 0);
                }
                public void PrepareEndMakeVertex(SceneObjects.RootNodeBase root, int emitter_index) {
                    if (start_vertex_pointer_ == -1) return;	// 頂点領域が確保されていない（非表示の参照など）
                    // The offset reached once this emitter's vertices have been made.
                    int end_vertex_pointer = root.VertexBuffer(emitter_index, 0);

                    float[] stream = VertexManager.instance().VertexBuffer();
                    {
                        int vertex_buffer_index = VertexManager.instance().MakeVertexIndex();
                        // Offsets are bytes and /4 gives float indices; for example, start 400 and
                        // end 1120 give floats 100 to 279, 180 floats in all.
                        int start = start_vertex_pointer_ / 4;
                        int end = end_vertex_pointer / 4;
                        int length = end - start;
                        // Writes those floats from byte 0 of the slot chosen by MakeVertexIndex,
                        // with a stride of one float per element.
                        vertex_buffer_[vertex_buffer_index].SetData(0, stream, start, length, sizeof(float));
                    }
                }

                public bool Visibility()
                {
                    // Visibility is the resource's display flag.
                    return res_.Basic_Meta_Display();
                }
            }
        }
    }
}
