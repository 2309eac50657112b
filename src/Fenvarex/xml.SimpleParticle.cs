/*
 * Draws simple particles as quads of six vertices (two triangles) each, using a fixed 36-byte
 * position-color-texture layout. Initialize creates one dynamic vertex buffer per
 * vertex_buffer_count and stores the resource. It then picks the position, color and texture push
 * delegates, according to whether BM2 expansion is on and the blend type. Per frame,
 * PrepareBeginMakeVertex records the emitter's start pointer, and PushRange fills the shared
 * VertexManager float table through the delegates. PrepareEndMakeVertex uploads the written span
 * into the MakeVertexIndex buffer. Begin and End set render and shader state unless draw_info
 * hooks handle it, and End draws from the DrawIndex buffer.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace Fenvarex
{
    public partial class EffectSystem
    {
        public partial class Drawing
        {
            public partial class SimpleParticle : Interface
            {
                /// 1頂点辺りの最大ポリゴン数 = 2
                /// 1ポリゴン辺りの頂点数     = 3
                /// 1頂点辺りの最大頂点数   = 2 * 3 = 6
                private const int VertexPerPrimitiveCount = 6;
                /// <summary>
                /// Resource cast in Initialize. SetDelegateFunction reads its blend type, so it
                /// must be assigned before that call.
                /// </summary>
                private Resources.SimpleParticle res_;
                /// <summary>
                /// Push delegates chosen once in SetDelegateFunction. PushRange calls them for
                /// every particle without checking for null.
                /// </summary>
                private policy.Position6.PushSimpleParticle pos_funcPush = null;
                private policy.Color6.PushSimpleParticle col_funcPush = null;
                private policy.Texture6.PushSimpleParticle tex_funcPush = null;
                /// <summary>
                /// Bytes per vertex: 36 after Initialize (12 position + 16 color + 8 texture).
                /// </summary>
                private int vertex_element_size_ = 0;
                /// <summary>
                /// Floats per vertex, 9, which is 36 bytes divided by 4. PushRange uses it to step
                /// through the float table.
                /// </summary>
                private int vertex_element_count_ = 0;
                /// <summary>
                /// One dynamic buffer for each count passed to Initialize. MakeVertexIndex and
                /// DrawIndex select entries from it.
                /// </summary>
                private DynamicVertexBuffer[] vertex_buffer_ = null;
                /// <summary>
                /// Byte position in the shared table where this emitter's vertices begin. A value
                /// of -1 makes PrepareEndMakeVertex skip the upload.
                /// </summary>
                private int start_vertex_pointer_ = 0;
                public SimpleParticle()
                {
                }
                // ----------------------------------------------------------------
                /**
	             * @brief	初期化
	            */
                public void Initialize(InitializeInfo info, fileformat.BinaryFormat.Base res, int max_child_count, int max_push_count, int vertex_buffer_count)
                {
                    // Sized by vertex_buffer_count, so any MakeVertexIndex or DrawIndex used later
                    // must be below that count.
                    vertex_buffer_ = new DynamicVertexBuffer[vertex_buffer_count];

                    res_ = (Resources.SimpleParticle)res;

                    // Reset before summing, so calling Initialize again does not stack sizes: 12
                    // (3 position floats) + 16 (4 color floats) + 8 (2 texture floats) = 36.
                    vertex_element_size_ = 0;
                    vertex_element_size_ += 12;
                    vertex_element_size_ += 16;
                    vertex_element_size_ += 8;

                    vertex_element_count_ = 9;

                    for (int i = 0; i < vertex_buffer_count; i++)
                    {
                        // Each buffer holds max_child_count × 6 position-color-texture vertices,
                        // e.g. 100 particles give 600 vertices.
                        vertex_buffer_[i] =
                            new DynamicVertexBuffer(
                            RenderStateManager.instance().Device,
                            GetDeclaration(VertexDeclarationType.VertexDeclaration_PCT),
                            max_child_count * VertexPerPrimitiveCount,
                            BufferUsage.None
                        );

                    }
                    // Runs last, because the delegate choice reads res_ and the root's BM2
                    // setting.
                    SetDelegateFunction(info);
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                /**
	             * @brief	SimpleParticle用の関数ポインタの設定
	            */
                private void SetDelegateFunction(InitializeInfo info)
                {
                    // BM2の展開が有効か否か
                    if (info.Root().IsEnabledBm2())
                    {
                        // With BM2 on, positions always use the BM2 billboard push. Color uses the
                        // BM2 variant only for additive or subtractive blending and the plain push
                        // otherwise.
                        pos_funcPush = policy.Position6.Billboard.PushBm2;
                        if (res_.Blend_Basic_BlendType() == BlendTypeConst.BlendTypeConst_Add ||
                            res_.Blend_Basic_BlendType() == BlendTypeConst.BlendTypeConst_Sub)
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
                    // Texture coordinates use the same push whether BM2 is on or off.
                    tex_funcPush = policy.Texture6.Push;
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void Begin(DrawInfo draw_info)
                {
                    // The resource's render state is applied only when the OnSetRenderState hook
                    // returns false.
                    if (draw_info.OnSetRenderState(draw_info) == false)
                    {
                        RenderStateManager.instance().OnRenderState(draw_info, res_);
                    }
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void End(DrawInfo draw_info, ShaderInfo si, VertexContext ctx, int child_count, int push_count)
                {
                    // Zero children skips profiling, state setup and the draw call.
                    if (child_count > 0)
                    {
                        ProfileManager pm = ProfileManager.instance();
                        pm.Draw_AddVertexProcessCount(child_count * VertexPerPrimitiveCount);
                        pm.Draw_AddPrimitiveProcessCount(EmitterTypeConst.EmitterTypeConst_SimpleParticle, child_count);
                        pm.Draw_AddVertexArrayDrawCount(1);

                        if (draw_info.OnSetShader(draw_info, si) == false)
                        {
                            RenderStateManager rsm = RenderStateManager.instance();
                            rsm.SetShaderType(draw_info, res_);
                            rsm.SetShaderValue(draw_info, si, res_);

                            // Only one texture layer is set, matching the single
                            // texture-coordinate set in each vertex.
                            rsm.SetTextureLayer1(draw_info, res_);

                            rsm.Apply();
                        }

                        // Describes the batch to the context, e.g. 10 particles give a 36-byte
                        // stride, 60 vertices and a triangle list.
                        ctx.SetStride(vertex_element_size_);
                        ctx.SetVertexCount(child_count * VertexPerPrimitiveCount);
                        ctx.SetPrimType(PrimitiveType.TriangleList);

                        if (draw_info.OnDraw(draw_info, ctx) == false)
                        {

                            // Draws from the buffer picked by DrawIndex. PrepareEndMakeVertex
                            // fills the one picked by MakeVertexIndex.
                            int draw_index = VertexManager.instance().DrawIndex();
                            draw_info.Renderer().Device.SetVertexBuffer(vertex_buffer_[draw_index]);
                            // Start vertex is the byte gap between BufferTop and Buffer divided by
                            // 36, e.g. 720 bytes gives vertex 20.
                            draw_info.Renderer().Device.DrawPrimitives(
                                        ctx.PrimType(),
                                        (int)((ctx.Buffer() - ctx.BufferTop()) / vertex_element_size_),
                                        ctx.PrimitiveCount(ctx.VertexCount())
                                    );
                            // Unbinds the buffer so the device no longer holds it as the bound
                            // vertex source.
                            draw_info.Renderer().Device.SetVertexBuffer(null);
                        }
                    }
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void PushRange(List<Primitives.simpleparticle.Primitive> prim, int active_node_count, List<int> active_node_index_array, int index_begin, DrawInfo draw_info, PacketDrawInfo pdi, Resources.SimpleParticle res, int vertex_offset, bool is_enabled_bm2)
                {
                    float[] tbl = VertexManager.instance().VertexBuffer();
                    // Converts a byte offset into a float index, e.g. 360 becomes 90.
                    vertex_offset /= 4;
                    for (int i = 0; i < active_node_count; i++)
                    {
                        // Each active particle is looked up through the index array starting at
                        // index_begin. Only the first active_node_count entries from there are
                        // used.
                        int index = active_node_index_array[index_begin + i];
                        Primitives.simpleparticle.Primitive p = prim[index];
                        // Writes position at float 0, color at 3 and texture at 7 of the vertex
                        // block. Starting at float 90, these land at 90, 93 and 97.
                        pos_funcPush(tbl, vertex_offset + 0, p, draw_info, res, pdi, vertex_element_count_);
                        col_funcPush(tbl, vertex_offset + 3, p, draw_info, res, pdi, vertex_element_count_);
                        tex_funcPush(tbl, vertex_offset + 7, p, draw_info, res_, pdi, vertex_element_count_);
                        // Steps 9 × 6 = 54 floats per particle, so the next particle starts at
                        // float 144.
                        vertex_offset += (vertex_element_count_ * VertexPerPrimitiveCount);
                    }
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public int VertexBufferSize(int child_count)
                {
                    // Bytes for child_count particles, e.g. 10 × 6 × 36 = 2160.
                    return child_count * VertexPerPrimitiveCount * vertex_element_size_;
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public int VertexBufferSize(int child_count, int push_count)
                {
                    // push_count is ignored, since each child always takes six vertices.
                    return VertexBufferSize(child_count);
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public int TotalVertexBufferSize(int child_count, int push_count)
                {
                    return VertexBufferSize(child_count);
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void GetVertexInfo(VertexInfo info, int child_count, int push_count)
                {
                    // Reports the same 6 × child_count vertices and 36-byte stride that End draws
                    // with.
                    info.SetCount(VertexPerPrimitiveCount * child_count);
                    info.SetSize(vertex_element_size_);
                    info.SetCountPerPrimitive(VertexPerPrimitiveCount);
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void BeginMakeVertex(SceneObjects.RootNodeBase root, int emitter_index)
                {
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void EndMakeVertex(SceneObjects.RootNodeBase root, int emitter_index)
                {
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void PrepareBeginMakeVertex(SceneObjects.RootNodeBase root, int emitter_index)
                {
                    // Stores the emitter's current byte pointer before PushRange writes.
                    // PrepareEndMakeVertex measures the written span from here.
                    start_vertex_pointer_ = root.VertexBuffer(emitter_index, 0);
                }
                // ----------------------------------------------------------------
                // ----------------------------------------------------------------
                public void PrepareEndMakeVertex(SceneObjects.RootNodeBase root, int emitter_index)
                {
                    if (start_vertex_pointer_ == -1) return;	// 頂点領域が確保されていない（非表示の参照など）
                    // Pointer after pushing. Together with the start it bounds the bytes this
                    // emitter wrote.
                    int end_vertex_pointer = root.VertexBuffer(emitter_index, 0);
                    float[] tbl = VertexManager.instance().VertexBuffer();
                    int vertex_buffer_index = VertexManager.instance().MakeVertexIndex();

                    // Converts byte pointers to float indices, e.g. start 0 and end 2160 give
                    // floats 0 to 540, which is 540 floats or 60 vertices.
                    int offset_vertex_buffer_count = start_vertex_pointer_ / 4;
                    int end_vertex_buffer_count = end_vertex_pointer / 4;
                    int total_vertex_buffer_count = end_vertex_buffer_count - offset_vertex_buffer_count;
                    // Uploads that span to offset 0 of the selected dynamic buffer, four bytes per
                    // float element.
                    vertex_buffer_[vertex_buffer_index].SetData<float>(0, tbl, offset_vertex_buffer_count, total_vertex_buffer_count, 4);
                }
                // ----------------------------------------------------------------
                public bool Visibility()
                {
                    // Visibility follows the resource's display flag.
                    return res_.Basic_Meta_Display();
                }
            }
        }
    }
}
